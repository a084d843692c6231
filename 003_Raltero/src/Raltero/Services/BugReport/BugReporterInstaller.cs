/*
 * Zenject installer whose binding step registers nothing in the container.
 */
using Zenject;

namespace Raltero.Services.BugReport
{
	public class BugReporterInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
		}
	}
}
