// Stand-in for the ads SDK's AdSize: the ads service is not rebuilt; nothing calls it.
namespace GoogleMobileAds.Api
{
	public class AdSize { }
}
