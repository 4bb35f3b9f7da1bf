/*
 * A log mode enum and a four-string record, with no behavior.
 */
namespace SOLMEREN.Lib
{
    public enum LogMode
    {
        info = 0,
        warning = 1,
        error = 2,
        none = 3
    }

    public struct SmallGameABInfo
    {
        public string name;

        public string downloadUrl;

        public string assetName;

        /// <summary>
        /// A string, so comparing versions as text is lexical: "10" sorts before "9".
        /// </summary>
        public string version;
    }
}
