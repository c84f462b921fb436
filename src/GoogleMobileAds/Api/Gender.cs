namespace GoogleMobileAds.Api
{
    //
    // Summary:
    //     Values to describe user gender..
    public enum Gender
    {
        //
        // Summary:
        //     Gender unknown.
        Unknown = 0,
        //
        // Summary:
        //     Male gender.
        Male = 1,
        //
        // Summary:
        //     Female gender.
        Female = 2
    }
}
