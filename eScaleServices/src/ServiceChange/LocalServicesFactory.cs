/*
 * On first use, the static constructor finds every non-interface type in the executing assembly
 * whose full name starts with "eScaleServices.LocalServices". It creates and keeps an instance of
 * each one that implements ITask. Start and Stop then call the same method on each kept task in
 * order. Each matched class must be constructible without arguments; otherwise the static
 * constructor throws and the factory cannot be used.
 */
using eScaleServices.Configs;
using eScaleServices.Helper;
using eScaleServices.Models;
using eScaleServices.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace eScaleServices.ServiceChange
{
    public static class LocalServicesFactory
    {
        private static readonly List<ITask> changeTaskList = new List<ITask>();
        static LocalServicesFactory()
        {
            Assembly tAssembly = Assembly.GetExecutingAssembly();
            Type[] types = tAssembly.GetTypes().Where(row => row.FullName.StartsWith("eScaleServices.LocalServices")).ToArray();
            foreach (Type type in types)
            {
                if (type.IsInterface)
                {
                    continue;
                }
                // Builds one instance only to test for ITask. A second, fresh instance is the one
                // stored.
                if (!(System.Activator.CreateInstance(type) is ITask instance))
                {
                    continue;
                }
                changeTaskList.Add(System.Activator.CreateInstance(type) as ITask);
            }
        }

        /// <summary>
        /// Each task starts its own background thread, so this returns without waiting for them.
        /// </summary>
        public static void Start()
        {
            foreach (var obj in changeTaskList)
            {
                obj.Start();
            }
        }

        public static void Stop()
        {
            foreach (var obj in changeTaskList)
            {
                obj.Stop();
            }
        }
    }
}
