using Xunit;

public class CopierTest
{
    class From { public int Id { get; set; } public string Name { get; set; } public int this[int i] => i; }
    class To { public int Id { get; set; } public string Name { get; private set; } }

    [Fact]
    public void CopiesWritablePropertiesByName()
    {
        var to = new To();
        Copier.CopyProperty(new From { Id = 7, Name = "a" }, to);
        Assert.Equal(7, to.Id);
        Assert.Equal("a", to.Name);
    }
}
