// Stand-in for the AdMob Android plug-in (not its code): it serves no ads. TapBanner raises
// leavingApplicationEvent, as a tap on a banner ad does when the phone leaves the game for the ad.
public class AdMobAndroidManager {
	public static event System.Action leavingApplicationEvent;

	public static void TapBanner () {
		if (leavingApplicationEvent != null) leavingApplicationEvent();
	}
}
