/*
 * Creating this singleton writes the default settings through SetPanel.InitAllConfig.
 */
using Demo.Common.Network;
using Demo.Lib;

namespace SOLMEREN.Set
{
    public class SetNet : Singleton<SetNet>
    {
        public SetNet()
        {
            SetPanel.InitAllConfig();
        }
    }
}
