namespace Products
{
    /// <summary>
    /// A count of something a source grants (hearts, spins, a shop item).
    /// </summary>
    public class Product
    {
        public ProductSourceExtended Source { get; private set; }
        public int Count { get; private set; }

        public Product(ProductSourceExtended source, int count)
        {
            Source = source;
            Count = count;
        }

        public bool CanBeUsed()
        {
            return Source.CanBeDone();
        }

        public void Use()
        {
            Source.DoAction(Count);
        }
    }
}
