/// <summary>
/// Holds a name and a byte array together with a length; the first constructor leaves the data null
/// and the length zero.
/// </summary>
internal class NamedBuffer
{
    private string name;
    private int length;
    private byte[] data;

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public int Length
    {
        get { return length; }
        set { length = value; }
    }

    public byte[] Data
    {
        get { return data; }
        set { data = value; }
    }

    public NamedBuffer(string name)
    {
        Name = name;
        Length = 0;
    }

    public NamedBuffer(string name, byte[] data)
    {
        Name = name;
        Data = data;
        // Length is copied from Data once, so a later Data assignment leaves it unchanged.
        Length = Data.Length;
    }
}
