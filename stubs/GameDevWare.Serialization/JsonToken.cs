// Stand-in for the GameDevWare.Serialization JSON library: the kinds of token a reader stands on.
namespace GameDevWare.Serialization
{
    public enum JsonToken
    {
        None,
        ObjectBegin,
        ObjectEnd,
        ArrayBegin,
        ArrayEnd,
        Member,
        Number,
        StringLiteral,
        Boolean,
        Null,
        EndOfStream,
        // The value is the literal undefined: no value was given at all.
        SignalUndefined,
        // The value is a JSON null: the same token as Null, named for serializers that signal "no value".
        SignalNull = Null
    }
}
