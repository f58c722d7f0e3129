// Stands in for the Audio Toolkit's AudioObject: the handle of one played sound, named "AudioObject:" + its audio id.
public class AudioObject
{
	public string name { get; private set; }

	internal AudioObject(string audioID)
	{
		name = "AudioObject:" + audioID;
	}
}
