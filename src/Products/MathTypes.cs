/*
 * Delegate type that takes an object of type T and returns an int count.
 */
namespace Products
{
	public delegate int SourceCount<T>(T obj);
}
