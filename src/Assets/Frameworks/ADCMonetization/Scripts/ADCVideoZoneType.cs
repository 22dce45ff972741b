/// <summary>
/// The kinds of video zone: interstitial or rewarded.
/// </summary>
public enum ADCVideoZoneType
{
	Interstitial,
	Rewarded
}
