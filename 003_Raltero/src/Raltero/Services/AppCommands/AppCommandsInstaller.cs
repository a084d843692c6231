/*
 * Registers the app command signals with Zenject. Each signal is declared and then bound to its
 * command's Execute method, and FromNew creates a new command instance every time the signal
 * fires, so any state a command stores belongs to one firing. A new command needs both a
 * declaration and a binding here.
 */
using Raltero.Modules.ProductPurchase;
using Raltero.Services.AppCommands;
using UnityEngine;
using Zenject;

namespace Raltero.Services.AppCommands
{
	public class AppCommandsInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			this.Container.DeclareSignal<PurchaseProductSignal>();
			this.Container.BindSignal<PurchaseProductSignal>()
				.ToMethod<PurchaseProductCommand>(cmd => cmd.Execute).FromNew();
				
			Container.DeclareSignal<OpenURLSignal>();
			Container.BindSignal<OpenURLSignal>()
				.ToMethod<OpenURLCommand>(cmd => cmd.Execute).FromNew();
				
			Container.DeclareSignal<OpenNativeStoreSignal>();
			Container.BindSignal<OpenNativeStoreSignal>()
				.ToMethod<OpenNativeStoreCommand>(cmd => cmd.Execute).FromNew();

			Container.DeclareSignal<OpenGameSignal>();
			Container.BindSignal<OpenGameSignal>()
				.ToMethod<OpenGameCommand>(cmd => cmd.Execute).FromNew();
				
			Container.DeclareSignal<OpenSubLobbySignal>();
			Container.BindSignal<OpenSubLobbySignal>()
				.ToMethod<OpenSubLobbyCommand>(cmd => cmd.Execute).FromNew();
			
			Container.DeclareSignal<OpenStoreSignal>();
			Container.BindSignal<OpenStoreSignal>()
				.ToMethod<OpenStoreCommand>(cmd => cmd.Execute).FromNew();
				
			Container.DeclareSignal<RedeemGiftSignal>();
			Container.BindSignal<RedeemGiftSignal>()
				.ToMethod<RedeemGiftCommand>(cmd => cmd.Execute).FromNew();
		}
	}
}
