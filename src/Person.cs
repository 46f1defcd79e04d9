/*
 * Value type that pairs a person's name with a PersonType.
 */
namespace QuateRel
{
	public struct Person
	{
		public string Name { get; set; }
		public PersonType Type { get; set; }
	}
}
