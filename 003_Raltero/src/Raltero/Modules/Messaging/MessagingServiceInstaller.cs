using Raltero.Modules.Config;
using Raltero.Modules.Messaging.Swrve;
using Zenject;
using UnityEngine;
using Raltero.Modules.Authentication;
using Frame.Authentication;
using SRDebugger.Internal;
using Frame.Persistence;
using Frame.Logger;
using SwrveUnity.Messaging;
using Raltero.Modules.Internet;
using SwrveUnity;

namespace Raltero.Modules.Messaging
{
	/// <summary>
	/// Installer responsible for wiring up the SwrveMessagingService and it's configuration.
	/// </summary>
	public class MessagingServiceInstaller : MonoInstaller<MessagingServiceInstaller>
	{
		[SerializeField]
		private string featureEnabledConfigKey;

		/// <summary>
		/// Config Key to enable/disable the push notifications.
		/// </summary>
		[SerializeField]
		private string pushEnabledKey;

		/// <summary>
		/// Config Key to enable/disable the in app messages.
		/// </summary>
		[SerializeField]
		private string inappMessagesEnabledKey;

		[SerializeField]
		private string swrveConfigurationKey;

		[SerializeField]
		private string startupTimeoutKey;

		[Header("Prefabs")]
		[SerializeField]
		private string messagingPopupName;
		
		/// <summary>
		/// A single non-lazy instance, created at install time so Swrve starts with the container
		/// rather than on first use.
		/// </summary>
		public override void InstallBindings()
		{
			Container.BindInterfacesAndSelfTo<SwrveMessagingService>().AsSingle()
						.WithArguments(featureEnabledConfigKey, pushEnabledKey, inappMessagesEnabledKey, swrveConfigurationKey, startupTimeoutKey, messagingPopupName).NonLazy();
		}
	}
}
