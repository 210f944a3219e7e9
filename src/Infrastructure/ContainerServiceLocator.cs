/*
 * Adapts Caliburn's SimpleContainer to the common service locator. The base class's resolving
 * methods hand over to these two overrides, which ask the container by type and optional key.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using CommonServiceLocator;

namespace HibernatingRhinos.Profiler.Client.Infrastructure
{
	/// <summary>
	/// Lets ServiceLocator.Current resolve from the program's SimpleContainer.
	/// </summary>
	public class ContainerServiceLocator : ServiceLocatorImplBase
	{
		private readonly SimpleContainer container;

		public ContainerServiceLocator(SimpleContainer container)
		{
			this.container = container;
		}

		protected override object DoGetInstance(Type serviceType, string key)
		{
			return container.GetInstance(serviceType, key);
		}

		protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
		{
			return container.GetAllInstances(serviceType);
		}
	}
}
