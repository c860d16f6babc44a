/*
 * A marker attribute that carries no data. It can be put once on a property and is inherited by
 * overriding properties.
 */
using System;

namespace WelvaVia;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
sealed class CopyIgnoreAttribute : Attribute { }
