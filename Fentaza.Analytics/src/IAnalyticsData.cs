using System;

namespace Fentaza.Analytics
{
	/// <summary>
	/// Interface to query for identifiers from Amazon.
	/// 
	/// Ex.: CognitoID and SessionId.
	/// </summary>
	public interface IAnalyticsData
	{
		/// <summary>
		/// Gets the amazon cognito identifier.
		/// </summary>
		/// <param name="callback">Callback.</param>
		void GetAmazonCognitoId(Action<string> callback);
	
		/// <summary>
		/// Gets the amazon session identifier.
		/// </summary>
		/// <param name="callback">Callback.</param>
		void GetAmazonSessionId (Action<string> callback);
	}
}
