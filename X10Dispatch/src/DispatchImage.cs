/*
 * Pairs an update description with a collection of file images, both starting empty.
 */
namespace X10Dispatch
{
	public class DispatchImage
	{
		public string UpdateDescription = "";
		public FileImageCollection CurrentFileInfo = new X10Dispatch.FileImageCollection();

		public DispatchImage()
        {
        }
	}
}
