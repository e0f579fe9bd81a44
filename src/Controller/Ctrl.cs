using System;
using System.Collections.Generic;
using System.Linq;
using DE.Velmerix.UniConf.Gui.Controller.Proj;

namespace DE.Velmerix.UniConf.Gui.Controller
{
    /// <summary>
    /// Base of every controller: a node of the controller tree that owns one model object.
    /// </summary>
    [Serializable]
    public class Ctrl : IDisposable
    {
        protected Ctrl(Ctrl parent)
        {
            Parent = parent;
        }

        public Ctrl Parent { get; }

        public object Model { get; protected set; }

        /// <summary>
        /// The root of the controller tree.
        /// </summary>
        public CompleteControl Control => CompleteControl.GetInstance();

        public virtual string Name { get; set; }

        /// <summary>
        /// The name, as the property grid shows a selected controller.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Marks this controller changed; the change travels up to the root.
        /// </summary>
        protected virtual void SetModified()
        {
            Parent?.SetModified();
        }

        public virtual void CheckErrors(INotificationCollection incidents)
        {
        }

        public virtual void CheckErrors(INotificationCollection incidents, DataLoggerCtrl datalogger)
        {
        }

        /// <summary>
        /// A name made of baseName and, if a sibling has it already, the lowest free number.
        /// </summary>
        public static string GetNewName(string baseName, IEnumerable<Ctrl> siblings)
        {
            var names = new HashSet<string>(siblings.Select(s => s.Name));
            if (!names.Contains(baseName))
            {
                return baseName;
            }
            int i = 2;
            while (names.Contains(baseName + i))
            {
                i++;
            }
            return baseName + i;
        }

        public static uint ConstrainUInt(uint value, uint min, uint max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
