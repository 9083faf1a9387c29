using UnityEngine;

public class License : MonoBehaviour {

	public interface LicenseListener {
		void licenseChecked(bool hasErrors, bool isBought);

		void productBuyFinished(bool success, bool isBought);

	}

	NewDialog dialog;

	bool licenseChecked;

	bool licenseCheckResult;

	LicenseListener listener;

	void Start () {
		dialog = (NewDialog)FindObjectOfType(typeof(NewDialog));
	}

	public void checkLicense(LicenseListener listener) {

		this.listener = listener;

		if (licenseChecked && licenseCheckResult) {
			if (listener != null) {
				listener.licenseChecked(false, true);
			}
			return;
		}

		callLicenseCheckNative();
	}

	public bool freeLevelsUnlocked(int levelNb) {
		return true;
	}

	public bool licenseCheckSync() {
		return true;
	}

	void callLicenseCheckNative () {
		onLicenseChecked("0,1");
	}

	public void buyLicense(LicenseListener listener) {

		this.listener = listener;

		callProductBuyNative();
	}

	public void showAdvert () {}

	void callProductBuyNative() {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass actiCls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject cA = actiCls.GetStatic<AndroidJavaObject>("currentActivity");
			cA.Call("startBuying");
		} else {
			onProductBuyFinished("1,0");
		}

	}

	public void onProductBuyFinished(string message) {
		string[] strings = message.Split(',');
		bool success = "1".Equals(strings[0]);
		bool isBought = "1".Equals(strings[1]);

		if (listener != null) {
			listener.productBuyFinished(success, isBought);
		}
	}

	public void onLicenseChecked(string message) {
		string[] strings = message.Split(',');
		bool error = "1".Equals(strings[0]);
		bool isBought = "1".Equals(strings[1]);
		if (listener != null) {
			listener.licenseChecked(error, isBought);
		}
	}

	void Update () {
	}
}
