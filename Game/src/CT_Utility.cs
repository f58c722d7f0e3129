using System;
using UnityEngine;

public class CT_Utility : MonoBehaviour
{
	public string[] RandomMessages = new string[5]{
		"Rush Hour In 03:02:01",
		"Berlaku s/d 30 Oktober",
		"Lebaran Sebentar Lagi...",
		"AFA Sebentar Lagi...",
		"Coming Soon..."
	};

	public string RandomMsg { get { return RandomMessages [UnityEngine.Random.Range (0, RandomMessages.Length)]; } }

	/// <summary>
	/// Enum.Parse is case-sensitive and throws ArgumentException when the name is not a CURRENCY
	/// member.
	/// </summary>
	public static CURRENCY GetCurrency (string name)
	{
		return (CURRENCY)Enum.Parse (typeof(CURRENCY), name);
	}

	/// <summary>
	/// GET ANGLE FOR CIRCLE OR INFINITY UNIT FOR POST
	/// </summary>
	/// <returns>The angle vector2.</returns>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	public static float GetAngleFromVector2Pos (Vector2 from, Vector2 to)
	{
		// Result is in radians, from -PI to PI, measured from the +X axis.
		return Mathf.Atan2 ((to.y - from.y), (to.x - from.x));
	}

	/// <summary>
	/// GET ANGLE FOR 360 DEGREES CIRCLE
	/// </summary>
	/// <returns>The angle vector2 dir.</returns>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	public static float GetAngleFromVector2Dir (Vector2 from, Vector2 to)
	{
		// Result is in degrees, 0 to 360. Example: from (1,0) to (0,-1) gives Angle 90 and cross z
		// = -1, so the result is 270.
		float angle = Vector2.Angle (from, to);    // get the angle difference (0-180)
		if (Vector3.Cross (from, to).z < 0) {      // test if the Z component of the cross product is negative...
			angle = 360 - angle;                   // ... and adjust the angle if it is
		}
		return angle;
	}

	/// <summary>
	/// FORCE OBJECT TO NORMAL GRID POST
	/// </summary>
	/// <returns>The post.</returns>
	/// <param name="original_post">Original post.</param>
	/// <param name="gridSize">Size of the grid.</param>
	public static Vector3 RoundGridPost (Vector3 original_post, float gridSize = 2.5f)
	{
		// Snaps X and Z to the nearest grid multiple and always sets Y to 5. Example, grid 2.5: x
		// 3.7 gives 2.5 and z 6.4 gives 7.5.
		float newPostX = Mathf.Round (original_post.x / gridSize) * gridSize;
		float newPostZ = Mathf.Round (original_post.z / gridSize) * gridSize;

		return new Vector3 (newPostX, 5f, newPostZ);
	}

	/// <summary>
	/// BUILDING REQUIRED FIXING GRID POST BASED ON ITS SPACE GRID
	/// </summary>
	/// <returns>The grid building post.</returns>
	/// <param name="buildingSize">Building size.</param>
	/// <param name="original_post">Original post.</param>
	/// <param name="gridSize">Size of the grid.</param>
	private Vector3 RoundGridBuildingPost (Vector2 buildingSize, Vector3 original_post, float gridSize)
	{
		float newPostX;
		float newPostZ;
		// Even building sizes snap to half-grid steps and shift by half a grid, so the centre
		// falls between grid lines. Example, grid 2.5 with even size: x 3.0 becomes 2.5 + 1.25 =
		// 3.75.
		float halfGridSize = gridSize * 0.5f;
		float newPostY = 1f;
		if (buildingSize.x % 2 == 0) {
			newPostX = Mathf.Round (original_post.x / halfGridSize) * halfGridSize;
			newPostX += halfGridSize;
		} else {
			newPostX = Mathf.Round (original_post.x / gridSize) * gridSize;
		}

		if (buildingSize.y % 2 == 0) {
			newPostZ = Mathf.Round (original_post.z / halfGridSize) * halfGridSize;
			newPostZ += halfGridSize;
		} else {
			newPostZ = Mathf.Round (original_post.z / gridSize) * gridSize;
		}

		return new Vector3 (newPostX, newPostY, newPostZ);
	}

	/// <summary>
	/// GET RANDOM NEAR MAIN CENTER POST
	/// </summary>
	/// <returns>The random near post.</returns>
	public static Vector3 GetRandomNearGridPost (Vector3 origin_center_post)
	{
		Vector3 near_grid_post = Vector3.zero;

		bool isSearching = true;

		Vector3 random_post;
		float Xmove;
		float Zmove;

		int randomVal;
	
		// Each axis moves 10 to 30 units from the centre. Each sign flips on values 51 to 99,
		// which is 49 of 100 draws.
		float moveMin = 10f;
		float moveMax = 30f;
		while (isSearching) {
			
			//BUILD POSITIVE OR NEGATIVE MOVE FORWARD/BACKWARD ==> ON X-AXIS
			//BUILD POSITIVE OR NEGATIVE MOVE LEFT/RIGHT ==> ON Y-AXIS
			Xmove = UnityEngine.Random.Range (moveMin, moveMax);
			Zmove = UnityEngine.Random.Range (moveMin, moveMax);
			randomVal = UnityEngine.Random.Range (0, 100);
			if (randomVal > 50)
				Xmove = -Xmove;
			randomVal = UnityEngine.Random.Range (0, 100);
			if (randomVal > 50)
				Zmove = -Zmove;
		
			random_post = origin_center_post + new Vector3 (Xmove, 0f, Zmove);
			random_post.y = 0.2f;


			// After snapping, Y is 5, so the 20-unit ray below starts above ground level.
			random_post = RoundGridPost (random_post);

		

			RaycastHit hit;
			// Keeps drawing new candidates until the ray hits a collider not tagged as building. A
			// miss or a building hit means another draw.
			if (Physics.Raycast (random_post, Vector3.down, out hit, 20f)) {
				if (!hit.collider.CompareTag (GameParam.TAG_BUILDING)) {
					isSearching = false;
					random_post.y = 0.2f;
					near_grid_post = random_post;
				}
			}
		}

		return near_grid_post;
	}


	public static float GetValueFromTwoRange (float value_on_range_1, float range_1_min, float range_1_max,
	                                          float range_2_min, float range_2_max)
	{
		float result = 0f;

		float diff_1_range = range_1_max - range_1_min;
		float diff_2_range = range_2_max - range_2_min;

		// Example: value 5 on range 0..10 mapped to range 0..100 gives 50.
		result = ((value_on_range_1 - range_1_min) / diff_1_range) * diff_2_range + range_2_min;

		// Round-trips through "F1" text to round the result to one decimal.
		return float.Parse (result.ToString ("F1"));
	}
}
