namespace SOLMEREN.Lib
{
    /// <summary>
    /// The account store (Demo.Lib.LocalStorageUserName), with the channel test the live login uses.
    /// </summary>
    public class YStorageUserName : Demo.Lib.LocalStorageUserName
    {
        public static bool IsKuaiShou()
        {
            return SdkConnect.UNITY2SDK.instance.GetSPName() == "kuaishou";
        }
    }
}
