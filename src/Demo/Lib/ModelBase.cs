/*
 * Declares an empty ModelBase class with only a default constructor.
 */
namespace Demo.Lib
{
    class ModelBase
    {
        public ModelBase()
        {
        }
    }
}
