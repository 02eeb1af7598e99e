/// <summary>
/// A named game value read through CurValue and written through SetValue.
/// </summary>
public class Attribute<T>
{
    private string name;
    private bool secure;
    private T value;

    public Attribute(string name, bool secure)
    {
        this.name = name;
        this.secure = secure;
    }

    public T CurValue
    {
        get { return value; }
    }

    public void SetValue(T value)
    {
        this.value = value;
    }
}
