/*
 * Two plain signal payloads: a chosen bonus's id and description, and a flag that enables or
 * disables a side widget bar.
 */
namespace Raltero.Modules.Games
{
	public class BonusChoiceSignal {
		public readonly int Id;
		public readonly string Description;

		public BonusChoiceSignal(int id, string description){
			Id = id;
			Description = description;
		}
	}

	public class SideWidgetBarToggleSignal {
		public readonly bool _enable;

		public SideWidgetBarToggleSignal(bool enable) {
			_enable = enable;
		}
	}
}
