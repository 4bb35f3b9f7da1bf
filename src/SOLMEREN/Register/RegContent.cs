/*
 * Values differ from RegisterModel: ComplexModelNick is 2 but RegisterModel.ComplexNick is 3, so
 * casting between them by number mismatches.
 */
namespace SOLMEREN.Register
{
    public enum RegContent
    {
        FastModelNick = 0,
        FastModelPhone = 1,
        ComplexModelNick = 2,
        ComplexModelPhone = 3
    }
}
