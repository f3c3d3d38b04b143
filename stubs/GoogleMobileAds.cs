// Plain stand-in for the mobile ads plug-in (an ad service is not rebuilt): no ad is fetched; each call
// prints one line, and an interstitial's load reports it loaded at once.
namespace GoogleMobileAds.Api
{
	public class AdSize { public static readonly AdSize SmartBanner = new(); }
	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder { public AdRequest Build() => new(); }
	}

	public class BannerView
	{
		readonly AdPosition position;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.position = position;
		public void LoadAd(AdRequest request) => Console.WriteLine("ads: banner loaded at " + position);
		public void Destroy() => Console.WriteLine("ads: banner destroyed");
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) => OnAdLoaded?.Invoke(this, EventArgs.Empty);
		public void Show() => Console.WriteLine("ads: interstitial shown");
	}
}
