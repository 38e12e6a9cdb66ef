// Stand-in for the SponsorPay (Fyber) Unity plugin: src only imports its namespaces (FyberAdsController), so each holds a marker type.
namespace SponsorPay.Advertiser { static class Marker { } }
namespace SponsorPayNative { static class Marker { } }
