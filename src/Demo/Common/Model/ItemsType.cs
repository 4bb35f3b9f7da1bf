/*
 * Nests in the internal Items class a Type enum whose one member, SPRITE_CHANGE_CARD, is 0.
 */
namespace Demo.Common.Model
{
    internal partial class Items
    {
        public enum Type
        {
            SPRITE_CHANGE_CARD
        }
    }
}
