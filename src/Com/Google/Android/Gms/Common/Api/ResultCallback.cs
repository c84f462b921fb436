/*
 * Declares a generic callback whose onResult receives a result type constrained to implement
 * Result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface ResultCallback<R> where R : global::Com.Google.Android.Gms.Common.Api.Result
    {

        /// <java-name>
        /// onResult
        /// </java-name>
void onResult(R arg_Result_1) ;

} // ResultCallback
}
