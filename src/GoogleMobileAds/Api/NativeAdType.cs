namespace GoogleMobileAds.Api
{
    //
    // Summary:
    //     An enumeration specifying the different native ad types.
    public enum NativeAdType
    {
        //
        // Summary:
        //     Native ad type for Custom Template ads.
        CustomTemplate = 0
    }
}
