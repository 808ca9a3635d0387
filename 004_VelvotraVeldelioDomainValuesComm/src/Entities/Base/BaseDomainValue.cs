using System;
using System.ComponentModel;
using Velvotra.Veldelio.Commons.Entities;
using Velvotra.Veldelio.Commons.Types;
using Velvotra.Veldelio.DomainValues.Commons;

namespace Velvotra.Veldelio.DomainValues.Commons.Entities.Base
{
    /// <summary>
    /// Class BaseDomainValue.
    /// <para>
    /// Description: Base class for all Domain Values
    /// </para>
    /// <para> 
    /// Module  : Commons
    /// </para> 
    /// <para> 
    /// Project  : DomainValues
    /// </para> 
    /// <para>
    /// File : BaseDomainValue.cs
    /// </para>
    /// <para> 
    /// Creation date: 30/01/2014
    /// </para> 
    /// </summary>
    [Serializable()]
    public class BaseDomainValue : BaseEntity<int>, INotifyPropertyChanged
    {
        #region Auto-Generated Public Static Properties
    
        /// <summary>
        /// Available properties meta-information struct
        /// </summary>
        public static class Properties
        {
            #region Public Static Properties

            /// <summary>
            /// Property for property 'Code'
            /// </summary>
            public static Property Code = Property.NewInstance<string>("Code");
        
            /// <summary>
            /// Property for property 'ReadOnly'
            /// </summary>
            public static Property ReadOnly = Property.NewInstance<bool>("ReadOnly");
        
            /// <summary>
            /// Property for property 'Visible'
            /// </summary>
            public static Property Visible = Property.NewInstance<bool>("Visible");
        
            /// <summary>
            /// Property for property 'Label'
            /// </summary>
            public static Property Label = Property.NewInstance<InternationalizedString>("Label");
            
            #endregion
        }

        #endregion
        #region Auto-Generated Private Members
    
        private string code;
        private bool readOnly;
        private bool visible;
        private InternationalizedString label;
        
        #endregion
        #region Auto-Generated Public Events
    
        /// <summary>
        /// Listeners are not serialized, so a deserialized instance starts with no subscribers.
        /// </summary>
        [NonSerialized()]
        private PropertyChangedEventHandler _propertyChangedEventHandler;
        
        /// <summary>
        /// Occurs when a property value changed.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            add 
            {
                PropertyChangedEventHandler propertyChangedEventHandler1 = this._propertyChangedEventHandler;
                PropertyChangedEventHandler propertyChangedEventHandler2;
            
                do {
                    
                    propertyChangedEventHandler2 = propertyChangedEventHandler1;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine((Delegate)propertyChangedEventHandler2, (Delegate)value);
                    // Publishes the combined list only if no other thread replaced the field since
                    // it was read; otherwise the loop retries with the newer list, so concurrent
                    // subscriptions are never lost.
                    propertyChangedEventHandler1 = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChangedEventHandler, value2, propertyChangedEventHandler2);
                }
                while ((object)propertyChangedEventHandler1 != (object)propertyChangedEventHandler2);
            }

            remove 
            {
                PropertyChangedEventHandler propertyChangedEventHandler1 = this._propertyChangedEventHandler;
                PropertyChangedEventHandler propertyChangedEventHandler2;
            
                do {
                    
                    propertyChangedEventHandler2 = propertyChangedEventHandler1;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove((Delegate)propertyChangedEventHandler2, (Delegate)value);
                    // Same retry loop as the add accessor, so a concurrent add or remove is not
                    // overwritten.
                    propertyChangedEventHandler1 = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChangedEventHandler, value2, propertyChangedEventHandler2);
                }
                while ((object)propertyChangedEventHandler1 != (object)propertyChangedEventHandler2);
            }
        }
        
        private void InvokePropertyChanged (PropertyChangedEventArgs e)
        {
            // The local copy keeps a concurrent removal of the last listener from turning the null
            // check and the call into a NullReferenceException.
            PropertyChangedEventHandler handler = this._propertyChangedEventHandler;
            if (handler != null) {
                handler(this, e);
            }
        }
        #endregion
        #region Auto-Generated Public Properties

        /// <summary>
        /// Changing the code of an instance already held in a hash-based collection changes its
        /// hash and can make it unreachable there.
        /// </summary>
        public virtual string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                // The event is raised on every assignment, even when the new value equals the old
                // one.
                this.code = value;
                InvokePropertyChanged (new PropertyChangedEventArgs("Code"));
            }
        }
    
        public virtual bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                this.readOnly = value;
                InvokePropertyChanged (new PropertyChangedEventArgs("ReadOnly"));
            }
        }
    
        public virtual bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
                InvokePropertyChanged (new PropertyChangedEventArgs("Visible"));
            }
        }
    
        public virtual InternationalizedString Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
                InvokePropertyChanged (new PropertyChangedEventArgs("Label"));
            }
        }
        #endregion
        #region Override base class methods

        /// <summary>
        /// Determines whether the specified object is equal to this instance
        /// </summary>
        /// <param name="obj">Value to be compared</param>
        /// <returns>true or false depending if the object is equal or not</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal, and the same reference is always equal.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Any object that is not a DomainValue becomes null through the cast and so compares
            // unequal.
            return this.Equals(obj as DomainValue);
        }

        /// <summary>
        /// Determines whether the specified domain value is equal to this instance
        /// </summary>
        /// <param name="obj">The other object</param>
        /// <returns>Boolean indicating if instances have the same values</returns>
        public virtual bool Equals(DomainValue obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Two null codes count as equal here; string codes compare ordinally and
            // case-sensitively.
            if (!object.Equals(obj.code, this.code))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance based on its code
        /// </summary>
        /// <returns>the hash code</returns>
        public override int GetHashCode()
        {
            // The multiplication may overflow; wrapping is intended for hashing.
            unchecked 
            {
                int result = 29;
                // Only the code feeds the hash, matching Equals, so equal codes give equal hashes.
                // With a null code the result is 29 * 397 ^ 0 = 11513.
                result = (result * 397) ^ (this.code != null ? this.code.GetHashCode() : 0);
                return result;
            }
        }
        #endregion
    }
}
