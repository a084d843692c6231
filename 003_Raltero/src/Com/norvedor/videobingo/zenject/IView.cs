/*
 * Contract for a view that is linked to a mediator, initialised with a success flag, and cleaned
 * up.
 */
namespace com.norvedor.videobingo.zenject
{
	public interface IView{
		void SetMediator(IMediator mediator);
		bool InitView ();
		void Cleanup();
	}
}
