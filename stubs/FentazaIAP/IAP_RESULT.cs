// Stand-in for the billing SDK's purchase answer (shared by IAPManager and the game).
public enum IAP_RESULT
{
	IAP_FAILED,
	IAP_SUCCESS
}
