/*
 * Call entry points that do nothing; the generic form always returns default(T), such as 0 or
 * null.
 */
namespace Demo.Lib
{
    public class AndroidCallUtil
    {
        public static T Call<T>(string method, params object[] args)
        {
            return default(T);
        }

        public static void Call(string method, params object[] args)
        {
        }
    }
}
