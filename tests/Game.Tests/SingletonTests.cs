/*
 * Checks that Singleton<Holder> returns one shared object, Init included, until ReleaseInstance
 * makes the next access build a new one.
 */
using Xunit;

public class SingletonTests
{
    class Holder { public int Value; }

    [Fact]
    public void ReleaseInstanceMakesTheNextAccessBuildAFreshObject()
    {
        Singleton<Holder>.Instance.Value = 5;
        Assert.Same(Singleton<Holder>.Instance, Singleton<Holder>.Init());
        Singleton<Holder>.ReleaseInstance();
        Assert.Equal(0, Singleton<Holder>.Instance.Value);
    }
}
