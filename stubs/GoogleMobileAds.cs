// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): the type that RewardBaseVideo declares.
namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd { }
}
