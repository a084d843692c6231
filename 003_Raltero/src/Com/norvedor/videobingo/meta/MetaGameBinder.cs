/*
 * Abstract base for a metagame scene binder. Subclasses must supply the view and mediator
 * bindings. Every other hook has a default: empty installs, an empty spin service setup and
 * unbind, collections and click handler disabled, zero FTUE info, and a progression screen info
 * built from (1, 1).
 */
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo.meta
{
	public abstract class MetaGameBinder : VBSceneMonoBehaviour, IMetaGameBinder
	{
		public abstract void InstallViewMediatorBindings(ViewMediatorBinder viewMediatorBinder);

		public virtual void InstallBindings(DiContainer container)
		{

		}

		public virtual void InitSpinService()
		{

		}

		public virtual bool EnableCollections()
		{
			return false;
		}

		public virtual bool EnableClickHandler()
		{
			return false;
		}

		public virtual int GetFTUEInfoCount()
		{
			return 0; //No FTUE by default
		}

		public virtual NodeProgressionScreenInfo GetProgressionScreenInfo()
		{
			return new NodeProgressionScreenInfo(1, 1);
		}

		public virtual void UnbindInjections()
		{
		}
	}
}
