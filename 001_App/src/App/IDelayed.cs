/*
 * Declares an internal contract for objects exposing a settable TimeSpan delay.
 */
namespace App {
    using System;
    
    
    internal interface IDelayed {
        TimeSpan Delay {
            get;
            set;
        }
    }
}
