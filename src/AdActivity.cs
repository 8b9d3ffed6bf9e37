/*
 * Shows Unity Ads rewarded videos for three rewards: starting a boost, a money gift and doubled
 * offline earnings. Each show method first checks that the placement is ready, and if it isn't,
 * plays the disabled click sound and shakes the given button instead. While the video runs, the
 * method raises its static flag; the result callback clears that flag and grants the reward only
 * when the video finished. Instance is set in Awake, and Advertisement is initialized with gameId
 * in Start.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdActivity : MonoBehaviour
{
	public static AdActivity Instance;
	public static bool boostVideoActive, giftVideoActive, doubleVideoActive;

	public string gameId;
	const string placementId = "rewardedVideo";

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Advertisement.Initialize(gameId);
	}

	bool isReady(GameObject button)
	{
		if (Advertisement.IsReady(placementId))
			return true;
		UIActivity.Instance.playDisabledClickSound();
		StartCoroutine(UIActivity.shakeButton(button));
		return false;
	}

	void show(Action<ShowResult> callback)
	{
		Advertisement.Show(placementId, new ShowOptions { resultCallback = callback });
	}

	public void showBoostAd(GameObject button)
	{
		if (!isReady(button))
			return;
		boostVideoActive = true;
		show(result => {
			boostVideoActive = false;
			if (result == ShowResult.Finished)
				BoostActivity.Instance.showBoostIcon();
		});
	}

	public void showGiftAd(GameObject button)
	{
		if (!isReady(button))
			return;
		giftVideoActive = true;
		show(result => {
			giftVideoActive = false;
			if (result == ShowResult.Finished)
			{
				// The gift counts toward both current money and total money earned.
				MainActivity.money = MainActivity.money.add(BoostActivity.giftAmount);
				MainActivity.totalMoney = MainActivity.totalMoney.add(BoostActivity.giftAmount);
				MainActivity.setMoneyText();
				BoostActivity.Instance.disableGiftDialog();
				BoostActivity.Instance.disableGiftIcon();
			}
		});
	}

	public void showDoubleAd(GameObject button)
	{
		if (!isReady(button))
			return;
		doubleVideoActive = true;
		show(result => {
			doubleVideoActive = false;
			if (result == ShowResult.Finished)
			{
				OfflineActivity.offlineEarned = OfflineActivity.offlineEarned.multiply(2);
				UIActivity.Instance.onCollectClick();
			}
		});
	}
}
