/*
 * Holds a single string, Data, which starts empty in a new instance.
 */
namespace SelviZa.Utilities
{
	public class Projection
	{
		public string Data { get; set; }

		public Projection ()
		{
			this.Data = "";
		}
	}
}
