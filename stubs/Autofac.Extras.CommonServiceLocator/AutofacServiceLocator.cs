// Stand-in for Autofac.Extras.CommonServiceLocator's AutofacServiceLocator: the Common Service Locator over a built
// Autofac container, so ServiceLocator.Current resolves what BootStrap registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;

namespace Autofac.Extras.CommonServiceLocator
{
    public class AutofacServiceLocator : ServiceLocatorImplBase
    {
        private readonly IComponentContext _container;

        public AutofacServiceLocator(IComponentContext container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return key == null ? _container.Resolve(serviceType) : _container.ResolveNamed(key, serviceType);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            var all = (IEnumerable)_container.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType));
            return all.Cast<object>();
        }
    }
}
