/*
 * Declares the Java-bound result contract whose single method returns a Status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {

        /// <java-name>
        /// getStatus
        /// </java-name>
global::Com.Google.Android.Gms.Common.Api.Status getStatus() ;

} // Result
}
