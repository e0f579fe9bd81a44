using System;
using System.Linq;

namespace DE.Velmerix.UniConf.Gui.Controller.Stp
{
    /// <summary>
    /// A fixed-length binary block that a logger reports (licences, instrumentation), read and
    /// changed through properties. An instance works on the array it is built from: a property
    /// setter changes that array in place, so the owner of the array (the logger model) keeps the
    /// change. An array shorter than the block, or null, is taken as its bytes followed by
    /// zeros, in a new array.
    /// </summary>
    public abstract class StpBlock : IDisposable
    {
        protected readonly byte[] data;

        protected StpBlock(byte[] bindata, int size)
        {
            if (bindata != null && bindata.Length >= size)
            {
                data = bindata;
            }
            else
            {
                data = new byte[size];
                if (bindata != null)
                    Array.Copy(bindata, data, bindata.Length);
            }
        }

        #region Binary form

        /// <summary>
        /// A copy of the binary block.
        /// </summary>
        public virtual byte[] Bindata
        {
            get { return (byte[])data.Clone(); }
        }

        /// <summary>
        /// Two blocks of a kind are equal when their binary forms are equal byte for byte.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Bindata.SequenceEqual(((StpBlock)obj).Bindata);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (byte b in Bindata)
                hash = unchecked(hash * 31 + b);
            return hash;
        }

        #endregion

        #region Modified

        /// <summary>
        /// Raised when a property setter changes the binary block.
        /// </summary>
        public event EventHandler Modified;

        protected void OnModified()
        {
            Modified?.Invoke(this, EventArgs.Empty);
        }

        protected bool GetBit(int offset, int bit)
        {
            return (data[offset] & (1 << bit)) != 0;
        }

        protected void SetBit(int offset, int bit, bool value)
        {
            SetByte(offset, value ? (data[offset] | (1 << bit)) : (data[offset] & ~(1 << bit)));
        }

        /// <summary>
        /// Stores the low byte of <paramref name="value"/> and raises <see cref="Modified"/> when
        /// it differs from the stored one.
        /// </summary>
        protected void SetByte(int offset, int value)
        {
            if (data[offset] == (byte)value)
                return;
            data[offset] = (byte)value;
            OnModified();
        }

        #endregion

        /// <summary>
        /// Drops the subscribers of <see cref="Modified"/>.
        /// </summary>
        public void Dispose()
        {
            Modified = null;
        }
    }
}
