/*
 * Empty base type for signal payloads such as AudioVO and DaubVO.
 */
namespace com.norvedor.videobingo
{
  public class VBSignalVO
  {

  }
}
