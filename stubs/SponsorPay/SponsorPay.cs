// Stand-in for the SponsorPay (Fyber) Unity plugin: src only imports its namespaces (FyberAdsController), so each is declared, empty.
namespace SponsorPay.Advertiser { }
namespace SponsorPayNative { }
