/*
 * Base dialog payload whose only data is a settable type string.
 */
namespace com.norvedor.videobingo
{
  public class DialogVO : IDialogVO
  {
    public string type { get; set; }
  }
}
