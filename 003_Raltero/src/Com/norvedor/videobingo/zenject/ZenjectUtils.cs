/*
 * Builds signals whose listener runs a command. On each dispatch it creates a new command, injects
 * it from the given container with the signal's arguments as extra values, then executes it. The
 * overloads cover zero to four arguments.
 */
using Zenject;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.zenject
{
	public static class ZenjectUtils
	{
		public static S GetCommandRegisteredSignal<S,C>(DiContainer container) where S : Signal, new() where C : ICommand, new()
		{
			S signal = new S();
			// A fresh command per dispatch means fields set in one Execute are not seen by the
			// next.
			signal.AddListener(() => {
				C command = new C();
				container.Inject(command);
				command.Execute();
			});

			return signal;
		}

		public static S GetCommandRegisteredSignal<S,C,T>(DiContainer container) where S : Signal<T>, new() where C : ICommand, new()
		{
			S signal = new S();
			signal.AddListener((arg1) => 
			{
				C command = new C();
				// Zenject matches extra arguments to injection points by type.
				container.Inject(command, new object[] { arg1 });
				command.Execute();
			});

			return signal;
		}

		public static S GetCommandRegisteredSignal<S,C,T,U>(DiContainer container) where S : Signal<T,U>, new() where C : ICommand, new()
		{
			S signal = new S();
			signal.AddListener((arg1, arg2) =>
			{
				C command = new C();
				// Both values go in as extra arguments, so two of the same type leave the match to
				// Zenject's ordering.
				container.Inject(command, new object[] { arg1, arg2 });
				command.Execute();
			});

			return signal;
		}

		public static S GetCommandRegisteredSignal<S,C,T,U,V>(DiContainer container) where S : Signal<T,U,V>, new() where C : ICommand, new()
		{
			S signal = new S();
			signal.AddListener((arg1, arg2, arg3) =>
			{
				C command = new C();
				container.Inject(command, new object[] { arg1, arg2, arg3 });
				command.Execute();
			});

			return signal;
		}

		public static S GetCommandRegisteredSignal<S,C,T,U,V,W>(DiContainer container) where S : Signal<T,U,V,W>, new() where C : ICommand, new()
		{
			S signal = new S();
			signal.AddListener((arg1, arg2, arg3, arg4) =>
			{
				C command = new C();
				container.Inject(command, new object[] { arg1, arg2, arg3, arg4 });
				command.Execute();
			});

			return signal;
		}
	}
}
