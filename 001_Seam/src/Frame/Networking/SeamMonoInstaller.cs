using System;
using Frame.Authentication;
using Frame.Balance;
using Frame.Device;
using Frame.FeatureConfig;
using Frame.Inventory;
using Frame.Legal;
using Frame.Progressions;
using Frame.Purchases;
using Seam.SDK;
using Seam.SDK.Core;
using UnityEngine;
using Zenject;

namespace Frame.Networking
{
    /// <summary>
    /// Zenject installer that registers the backend services, models and configs as singletons and
    /// chooses which serialized environment's connection settings and request options get bound.
    /// </summary>
    public class SeamMonoInstaller : MonoInstaller<global::Frame.Networking.SeamMonoInstaller>
    {
        [Tooltip("Select Auto to use compilation directives.\nRELEASE_BUILD > Production env\nQA_BUILD > qa env\nDEVELOPMENT_BUILD > integration env\nUnity_EDITOR > integration")]
        public Enviroment SelectedEnviroment;

        public Balance.BalanceConfig BalanceConfiguration;

        public Progressions.ProgressionsConfig ProgressionsConfiguration;
        public ProgressionMapsConfig ProgressionMapsConfiguration;
        public string[] commonFeatureConfigs = {"s3BucketUrl"};
        public string[] userFeatureConfigs;
        public Authentication.UserService.LogoutPopupTexts LogoutTexts;
        public Authentication.UserService.AllowedAutologins AllowedAutologins;
        public string[] FBPermissions = {"public_profile","user_friends","email"};

        [Header("Environments")]
        public SerializedEnvironment Integration;
        public SerializedEnvironment QA;
        public SerializedEnvironment Production;

        /// <summary>
        /// Each BindDefault flag, when cleared, skips the default binding for its interface so
        /// another installer can supply its own; if nobody binds it, resolution of that interface
        /// fails.
        /// </summary>
        public bool BindDefaultNativeInterfaces = true;
        public bool BindDefaultStoreService = true;
        public bool BindDefaultProgressionsService = true;
        public bool BindDefaultUserModel = true;
        public bool BindDefaultAuthenticationModel = true;
        public bool BindDefaultUserService = true;

        /// <summary>
        /// Order matters: the signals are declared before any service that may fire them is bound,
        /// and the environment and options are bound before services that take them in their
        /// constructors. InitSeam runs last, after every binding is registered.
        /// </summary>
        public override void InstallBindings()
        {
            Container.DeclareSignal<UserLogOutSignal>();
            Container.DeclareSignal<UserFBUpgradeSignal>();
            var envConfig = GetSeamConfig();
            // The environment and options are built once here and bound as fixed instances, so
            // changing the inspector fields later does not affect running services.
            Container.Bind<SeamEnvironment>().FromInstance(envConfig.GetSeamEnvironment()).AsSingle();
            Container.Bind<SeamOptions>().FromInstance(envConfig.GetSeamOptions()).AsSingle();

            //Authentication
            Container.Bind<AppleLoginService>().ToSelf().AsSingle();
            if (BindDefaultAuthenticationModel)
            {
                Container.Bind<IAuthenticationService>().To<global::Frame.Authentication.AuthenticationService>().AsSingle().WithArguments(FBPermissions);
            }

            if (BindDefaultUserService)
            {
                Container.Bind<IUserService>().To<UserService>().AsSingle().WithArguments(LogoutTexts,AllowedAutologins);
            }

            if (BindDefaultUserModel)
            {
                // A fresh User is passed in as the starting state of the single user model.
                Container.Bind<Authentication.IUserModel>().To<Authentication.UserModel>().AsSingle().WithArguments(new User());
            }

            Container.BindInterfacesAndSelfTo<BalanceModel>().AsSingle();
            Container.Bind<Balance.BalanceConfig>().FromInstance(BalanceConfiguration).AsSingle();
            Container.Bind<IBalanceService>().To<BalanceService>().AsSingle();

            //Feature config
            Container.Bind<IFeatureConfigFetchService>().To<FeatureConfigFetchService>().AsSingle().WithArguments(commonFeatureConfigs, userFeatureConfigs);
            Container.Bind<IFeatureConfigModel>().To<FeatureConfigModel>().AsSingle();

            // Progression System
            Container.Bind<IDeviceInfoService>().To<DeviceInfoService>().AsSingle();
            Container.Bind<ILegalService>().To<LegalService>().AsSingle();
            Container.Bind<INetworkDevicesService>().To<NetworkDevicesService>().AsSingle();

            if (BindDefaultStoreService)
            {
                Container.Bind<IStoreService>().To<DefaultStoreService>().AsSingle();
            }
            Container.Bind<IPromotionService>().To<PromotionService>().AsSingle();
            Container.Bind<IInventoryService>().To<InventoryService>().AsSingle();
            Container.BindInterfacesAndSelfTo<ProgressionsModel>().AsSingle();
            Container.BindInterfacesAndSelfTo<ProgressionMapsModel>().AsSingle();
            Container.Bind<Progressions.ProgressionsConfig>().FromInstance(ProgressionsConfiguration).AsSingle();
            Container.Bind<ProgressionMapsConfig>().FromInstance(ProgressionMapsConfiguration).AsSingle();
            if (BindDefaultProgressionsService)
            {
                Container.Bind<IProgressionsService>().To<DefaultProgressionsService>().AsSingle();
            }
            
            if (BindDefaultNativeInterfaces)
            {
                Container.Bind<INativeInterface>().To<AndroidNativeInterface>().AsSingle();
            }

            Container.Bind<IKeepAliveService>().To<KeepAliveService>().AsSingle();

            SeamMonobehavior.InitSeam();
        }

        private SerializedEnvironment GetSeamConfig()
        {
            // Auto picks the settings from the compilation directives, as the tooltip lists them,
            // and Production when none is set; Production resolves to the Production settings; any
            // value not matched here, including Integration, falls to the default branch and returns
            // the Integration settings.
            switch (SelectedEnviroment)
            {
                case Enviroment.Auto:
#if RELEASE_BUILD
                    return Production;
#elif QA_BUILD
                    return QA;
#elif DEVELOPMENT_BUILD || UNITY_EDITOR
                    return Integration;
#else
                    return Production;
#endif
                case Enviroment.Production:
                    return Production;
                case Enviroment.QA:
                    return QA;
                default:
                    return Integration;
            }
        }

        [Serializable]
        public class SerializedEnvironment
        {
            // Common
            public string region;
            public string stage;
            public string endPoint;
            public string appId;
            public string appSecret;
            public string userSecret;
            public string masterSecret;
            // Request specific options
            [Header("Options")]
            public bool Debug = false;
            /// <summary>
            /// Request timeout in milliseconds; 5000 means five seconds.
            /// </summary>
            public int TimeOutMs = 5000;
            public int MaxRetries = 3;
            public float RetryIntervalSeconds = 0.5f;

            /// <summary>
            /// Status codes treated as retryable, handed unchanged to the options; up to MaxRetries
            /// attempts with RetryIntervalSeconds between them, e.g. 3 retries at 0.5 s wait 1.5 s
            /// in total between attempts.
            /// </summary>
            public long[] RetryableHttpCodes = new long[] {408,429,500,502,503,504,509,598,599};
            /// <summary>
            /// Copies the connection fields into a new SeamEnvironment on each call.
            /// </summary>
            public SeamEnvironment GetSeamEnvironment()
            {
                return new SeamEnvironment
                {
                    region = region,
                    stage = stage,
                    endPoint = endPoint,
                    appId = appId,
                    appSecret = appSecret,
                    userSecret = userSecret,
                    masterSecret = masterSecret
                };
            }

            public SeamOptions GetSeamOptions()
            {
                var options = new SeamOptions();
                options.Debug(Debug);
                options.Timeout(TimeOutMs);
                options.MaxRetries(MaxRetries);
                options.RetryInterval(RetryIntervalSeconds);
                options.RetryableHttpCodes(RetryableHttpCodes);
                return options;
            }
        }

        public enum Enviroment
        {
            Auto,
            Integration,
            QA,
            Production
        }
    }
}
