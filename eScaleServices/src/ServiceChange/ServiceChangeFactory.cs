/*
 * On first use, collects every non-abstract type in the executing assembly whose full name starts
 * with "eScaleServices.ServiceChange.Changes". It keeps one instance of each type that implements
 * ITask. Start and Stop are then passed to every kept task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace eScaleServices.ServiceChange
{
    public static class ServiceChangeFactory
    {
        private static readonly List<ITask> changeTaskList = new List<ITask>();
        static ServiceChangeFactory()
        {
            Assembly tAssembly = Assembly.GetExecutingAssembly();
            Type[] types = tAssembly.GetTypes().Where(row => row.FullName.StartsWith("eScaleServices.ServiceChange.Changes")).ToArray();
            foreach (Type type in types)
            {
                // Skipping abstract types avoids a failed construction that would break the static
                // constructor.
                if (type.IsAbstract)
                {
                    continue;
                }
                // Constructs each type once just for this test. A separate new instance is the one
                // added.
                if (!(System.Activator.CreateInstance(type) is ITask instance))
                {
                    continue;
                }
                changeTaskList.Add(System.Activator.CreateInstance(type) as ITask);
            }
        }
        
        /// <summary>
        /// Each change class then polls its own route on its own thread, independently of the
        /// others.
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
