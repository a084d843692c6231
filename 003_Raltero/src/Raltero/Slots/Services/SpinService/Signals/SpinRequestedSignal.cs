/*
 * Signal types for spin events: each Fire checks for subscribers first, so firing with none does
 * nothing, while RawSpinResultReceivedSignal only carries a data dictionary.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Services.SpinService.Data;

namespace Raltero.Slots.Services.SpinService.Signals {
  public class RawSpinResultReceivedSignal {
    public Dictionary<string, object> data;
  }
  public class SpinRequestedSignal {
    public event Action Event;

    public void Fire() {
      if (Event != null) {
        Event();
      }
    }
  }

  public class SpinResultReceivedSignal {
    public event Action<SpinResultVO> Event;

    public void Fire(SpinResultVO payload) {
      if (Event != null) {
        Event(payload);
      }
    }
  }
}
