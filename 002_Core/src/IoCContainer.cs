/*
 * Wraps Autofac in one process-wide instance. Registrations collect in a single ContainerBuilder,
 * Build turns them into the container once, and Resolve calls read from that container. Every
 * registration must come before Build. Calling Resolve before Build throws, because the container
 * is still null.
 */
using Autofac;
using System;
using Microsoft.Extensions.Logging;

namespace Core
{
    public class IoCContainer
    {
        public bool IsInitialized => _isInitialized;

        private static readonly object padlock = new object();
        private static IoCContainer instance = null;
        private IContainer _container;
        private bool _isInitialized;
        private ContainerBuilder _containerBuilder;

        public static IoCContainer Instance
        {
            get
            {
                // The lock keeps concurrent first accesses from creating two instances.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new IoCContainer();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Resolved on the first read of Value, so ILoggerFactory must be registered and Build must
        /// have run before then.
        /// </summary>
        private Lazy<ILogger<IoCContainer>> _logger = new Lazy<ILogger<IoCContainer>>(() => Instance.Resolve<ILoggerFactory>().CreateLogger<IoCContainer>());

        private IoCContainer()
        {
            _containerBuilder = new ContainerBuilder();
        }

        public T Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        public object Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        public void Register<TInterface, TImplementation>() where TImplementation : TInterface
        {
            // Without SingleInstance, Autofac creates a new object for each resolve.
            _containerBuilder.RegisterType<TImplementation>().As<TInterface>();
        }

        public void RegisterSingleton<TInterface, TImplementation>() where TImplementation : TInterface
        {
            // SingleInstance shares one object across every resolve from the container.
            _containerBuilder.RegisterType<TImplementation>().As<TInterface>().SingleInstance();
        }

        /// <summary>
        /// Each module adds its registrations to the same builder, so this must run before Build.
        /// </summary>
        public void RegisterModules(Autofac.Core.IModule[] platformSpecificModules)
        {
            foreach (var module in platformSpecificModules)
                _containerBuilder.RegisterModule(module);
        }

        public void RegisterType<T>() where T : class
        {
            _containerBuilder.RegisterType<T>();
        }

        public void RegisterTypes(params Type[] type)
        {
            _containerBuilder.RegisterTypes(type);
        }

        public void Build()
        {
            // Later calls keep the first container, so registrations added after it are never
            // applied.
            if (_container == null)
            {
                _container = _containerBuilder.Build();
            }
        }
    }
}
