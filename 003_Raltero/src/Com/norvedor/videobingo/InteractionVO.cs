/*
 * Pairs an integer toggle object id with a boolean; the constructor's objectId becomes
 * toggleObjectId.
 */
using System;

namespace com.norvedor.videobingo
{
  public class InteractionVO
  {
    public int toggleObjectId { get; set; }
    public Boolean value { get; set; }

    public InteractionVO(int objectId, Boolean value)
    {
      this.toggleObjectId = objectId;
      this.value = value;
    }
  }
}
