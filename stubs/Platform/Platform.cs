// Stand-in for the platform SDK's bridge (ads and billing), not rebuilt: billing always answers unpaid and the ad calls only record what would show.
using UnityEngine;

public static class Platform
{
	// The store's coin and diamond product ids; the sale offer is the last one.
	public static readonly string[] coinSkus = {
		"coin_1", "coin_2", "coin_3", "coin_4", "coin_5", "coin_6",
		"diamond_1", "diamond_2", "diamond_3", "diamond_4", "diamond_5", "diamond_6",
		"sale_1"
	};

	public static bool featureViewShowing;

	static GameObject instance;

	// The object the SDK would talk to; the game keeps it across scene loads.
	public static GameObject Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject();
				instance.name = "Platform";
			}
			return instance;
		}
	}

	// There is no billing service: nothing is paid and nothing is granted.
	public static void Billing(string sku)
	{
		Debug.Log("Platform.Billing(" + sku + "): unpaid, no billing service here; nothing granted");
	}

	public static void ShowFeatureView()
	{
		featureViewShowing = true;
	}

	public static void HideFeatureView()
	{
		featureViewShowing = false;
	}

	// No ad network here: nothing shows.
	public static void ShowFullScreenSmall()
	{
	}
}
