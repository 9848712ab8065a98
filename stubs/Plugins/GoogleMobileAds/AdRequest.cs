// Stand-in for the ads SDK's AdRequest: the ads service is not rebuilt; nothing calls it.
namespace GoogleMobileAds.Api
{
	public class AdRequest { }
}
