/*
 * Wraps Google Mobile Ads in one object that survives scene loads. Start hooks logging handlers
 * onto the shared reward-video instance and requests the interstitial, which ShowBigBanner later
 * displays if it has loaded. The smart banner and the reward video load only when their Request
 * methods are called. Every request is built by createAdRequest, and every callback only prints a
 * decoded message.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class ShowAdmob : MonoBehaviour
{
    /// <summary>
    /// Created only by RequestShowSmallBanner, so ShowSmallBanner needs that call first.
    /// </summary>
    BannerView bannerView;

    /// <summary>
    /// Assigned in Start through RequestShowBigBanner; ShowBigBanner relies on it being set.
    /// </summary>
    InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Inspector-set unit ids that the banner and interstitial requests load with.
    /// </summary>
    public string banerUnitId;
    public string interUnitId;


    /// <summary>
    /// Set by Awake for the first copy, so any later copy sees it and destroys itself.
    /// </summary>
    static ShowAdmob mInstance = null;
    
    public static ShowAdmob Instance
    {
        get
        {
            // Fallback for access before Awake has run. FindObjectOfType returns null when no
            // active ShowAdmob exists.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<ShowAdmob>();
            }

            return mInstance;
        }
    }

    void Awake()
    {
        // A second ShowAdmob, such as one in a scene loaded again, removes its own GameObject so
        // that handlers and ads are not set up twice.
        if (mInstance)
        {
            Destroy(gameObject);
        }
        else
        {
            mInstance = this;
            // Keeping the object across Application.LoadLevel calls keeps the loaded interstitial
            // and its event subscriptions alive between scenes.
            DontDestroyOnLoad(gameObject);
        }
    }

    // Use this for initialization
    void Start ()
	{
        // RewardBasedVideoAd.Instance is the SDK's shared object, and Start runs once per
        // surviving ShowAdmob, so these handlers are attached once.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // Loads the interstitial immediately so it can be ready by the time ReadyScene calls
        // ShowBigBanner.
        RequestShowBigBanner();
    }
	
	// Update is called once per frame
	void Update () {
	 
	}



    public void RequestShowSmallBanner()
    {
        // These ad units are configured to always serve test ads.
        string adUnitId = EncryptManager.getInstance().decode("EShgMDEAB3gWImE6KhAHexkofTAxCxl9BzN9PDcLEX0HLnYnJg==");
       
        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(banerUnitId, AdSize.SmartBanner, AdPosition.Top);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }

    public void RequestShowBigBanner()
    {
        // These ad units are configured to always serve test ads.
        string adUnitId = EncryptManager.getInstance().decode("EShgMDEAB3gWImE6KhAHcBYydicwABFtESd/KiIQB2wWL2cqKhAHcR00dg==");
        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(interUnitId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
    }

    
    // Create an ad request with test devices. https://developers.google.com/admob/android/test-devices
    private AdRequest createAdRequest()
    {
        // All three ad types share this builder, so the test-device, keyword, targeting and extra
        // settings apply to the banner, the interstitial and the reward video alike.
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice(EncryptManager.getInstance().decode("aFcBRldhbg5gX3I3IBAdf2hXAUZXYW4OYF9yNyAQHX8="))  // test device
            .AddKeyword(EncryptManager.getInstance().decode("PwdeEA=="))
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra(EncryptManager.getInstance().decode("OwlfGhELOl4="), EncryptManager.getInstance().decode("YSQARSUS"))
            .Build();
    }

   


    
    public void RequestRewardBasedVideo()
    {
      
        // These ad units are configured to always serve test ads.
        string adUnitId = EncryptManager.getInstance().decode("EShgMDEAB3gWImE6KhAHax0xcicnCxp4CyN3KjUdHHwXOXIxPAEWcAw5ejE8HB1rHQ==");
        
        // Unlike the other two ad types, this unit id comes from the decoded string, not an
        // inspector field. The outcome reaches the handlers attached in Start.
        rewardBasedVideo.LoadAd(createAdRequest(), adUnitId);
    }


    public void ShowBigBanner()
    {
        // IsLoaded guards against showing before the load has finished. Otherwise only a message
        // is printed, and no new load is requested.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print(EncryptManager.getInstance().decode("EQhHEBEnLFAsD1IZQz0rGTYJR1URMTldIUZKEBd6"));
        }
    }

    public void ShowSmallBanner()
    {
        
        // No load check here: Show is called on whatever bannerView holds.
        bannerView.Show();
    }

    public void ShowRewardBasedVideo()
    {
        // Same guard as ShowBigBanner, applied to the video loaded by RequestRewardBasedVideo.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            print(EncryptManager.getInstance().decode("CgNEFBEweFs5FVYRQyIxXT0JExQHdDFKeAhcAUMmPVg8HxMMBiB2"));
        }
    }
    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xGV0UCVIRBjB4XC4DXQFDJj1aPQ9FEAd6"));
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // args.Message carries the SDK's failure reason and is appended to the decoded text.
        print(EncryptManager.getInstance().decode("EAddEQ8xHlgxClYRNzsKXDsDWgMGFTwZPRBWGxd0Klw7A1oDBjB4TjESW1UOMStKOQFWT0M=") + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xGV0XFlYbBjB4XC4DXQFDJj1aPQ9FEAc="));
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xGV0bClwGCjo/GT0QVhsXdCpcOwNaAwYw"));
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xGV0bClwGBjB4XC4DXQFDJj1aPQ9FEAc="));
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xGV0UA1UBIiQoVTEFUgEKOzYZPRBWGxd0Klw7A1oDBjA="));
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xEVcsA0EGFz0sUDkKfxoCMD1deANFEA0geEs9BVYcFTE8Fw=="));
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xEVcsA0EGFz0sUDkKdRQKOD1dDAl/GgIweFwuA10BQyY9Wj0PRRAHdC9QLA4TGAYnK1g/AwlV") + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xEVcsA0EGFz0sUDkKfAUGOj1deANFEA0geEs9BVYcFTE8"));
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xEVcsA0EGFz0sUDkKcBkMJzFXP0ZWAwY6LBkqA1AQCiI9XQ=="));
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xEVcsA0EGFz0sUDkKcBkMJz1deANFEA0geEs9BVYcFTE8"));
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xEVcsA0EGFz0sUDkKfxAFIBlJKApaFgIgMVY2RlYDBjosGSoDUBAKIj1d"));
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xClwvB0ERITUrXDwwWhEGOxRWOQJWEUMxLlw2EhMHBjc9UC4DV1s="));
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xClwvB0ERITUrXDwwWhEGOx5YMQpWETc7FFY5AhMQFTE2TXgUVhYGPS5cPEZEHBc8eFQ9FUAUBDFiGQ==") + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xClwvB0ERITUrXDwwWhEGOxdJPQhWEUMxLlw2EhMHBjc9UC4DVw=="));
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xClwvB0ERITUrXDwwWhEGOwtNORRHEAd0PU89CEdVETE7XDEQVhE="));
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xClwvB0ERITUrXDwwWhEGOxtVNxVWEUMxLlw2EhMHBjc9UC4DVw=="));
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // args.Type and args.Amount are read from the SDK's Reward and only logged; no reward is
        // granted here.
        string type = args.Type;
        double amount = args.Amount;
        print(EncryptManager.getInstance().decode("EAddEQ8xClwvB0ERITUrXDwwWhEGOwpcLwdBEQYweFwuA10BQyY9Wj0PRRAHdD5WKkY=") + amount.ToString() + EncryptManager.getInstance().decode("eA==") + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print(EncryptManager.getInstance().decode("EAddEQ8xClwvB0ERITUrXDwwWhEGOxRcPhJyBRM4MVo5EloaDXQ9Tz0IR1URMTtcMRBWEQ=="));
    }
    #endregion
}
