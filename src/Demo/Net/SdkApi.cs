/*
 * Nested constant codes: cp is 1 and both is 2.
 */
namespace Demo.Net
{
    public class SdkApi
    {
        public class SDKCODE
        {
            public const int cp = 1;
            public const int both = 2;
        }
    }
}
