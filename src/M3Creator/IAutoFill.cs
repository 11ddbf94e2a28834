namespace M3Creator
{
    /// <summary>
    /// A piece that numbers itself when added: it takes the next free index.
    /// </summary>
    public interface IAutoFill
    {
    }

    /// <summary>
    /// The editor's tool that adds a piece with its attributes.
    /// </summary>
    public interface IAddAttribute
    {
    }
}
