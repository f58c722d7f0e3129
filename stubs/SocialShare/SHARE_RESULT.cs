// Stand-in for the social share plugin's answer (shared by SocialShareManager and the game).
public enum SHARE_RESULT
{
	SHARE_FAILED,
	SHARE_SUCCESS
}
