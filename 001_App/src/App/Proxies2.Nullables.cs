using System;
namespace App
{
    /// <summary>Clears a nullable bool.</summary>
    internal sealed class NullableBoolResetter
    {
        internal static void ResetNullableBool(ref bool? value) => value = null;
    }

    /// <summary>Whether a nullable holds a value.</summary>
    internal sealed class NullableChecker
    {
        internal static bool Call<T>(ref T? value) where T : struct => value.HasValue;

        internal static bool HasValue<T>(ref T? value) where T : struct => Call(ref value);
    }

    /// <summary>The first date when it has a value, else the second.</summary>
    internal sealed class NullableDateCombiner
    {
        internal static DateTime? Combine(DateTime? first, DateTime? second) => first ?? second;

        internal static DateTime? Invoke(DateTime? first, DateTime? second) => Combine(first, second);
    }

    /// <summary>Value of a nullable date, or a fallback.</summary>
    internal sealed class NullableDateHelper
    {
        internal static DateTime Call(ref DateTime? value, DateTime fallback) => value.GetValueOrDefault(fallback);
    }

    /// <summary>Clears a nullable date.</summary>
    internal sealed class NullableDateTimeResetter
    {
        internal static void Clear(ref DateTime? value) => value = null;
    }

    /// <summary>Whether a nullable holds a value.</summary>
    internal sealed class NullableHasValue
    {
        internal static bool Call<T>(ref T? value) where T : struct => value.HasValue;
    }

    /// <summary>Value of a nullable long, or 0.</summary>
    internal sealed class NullableLongReader
    {
        internal static long GetValueOrDefault(ref long? value) => value.GetValueOrDefault();
    }

    /// <summary>Clears a nullable long.</summary>
    internal sealed class NullableLongResetter
    {
        internal static void ResetNullableLong(ref long? value) => value = null;
    }

    /// <summary>Clears a nullable int.</summary>
    internal sealed class NullableResetter
    {
        internal static void Reset(ref int? value) => value = null;
    }

    /// <summary>Whether a nullable holds a value.</summary>
    internal sealed class NullableStateReader
    {
        internal static bool Apply<T>(ref T? value) where T : struct => value.HasValue;
    }

    /// <summary>Value of a nullable, or its default.</summary>
    internal sealed class NullableValue
    {
        internal static T Call<T>(ref T? value) where T : struct => value.GetValueOrDefault();

        internal static T Get<T>(ref T? value) where T : struct => Call(ref value);

        internal static T GetValue<T>(ref T? value) where T : struct => Call(ref value);

        internal static T GetValueOrDefault<T>(ref T? value) where T : struct => Call(ref value);
    }

    /// <summary>Value of a nullable, or its default.</summary>
    internal sealed class NullableValueReader
    {
        internal static T Apply<T>(ref T? value) where T : struct => value.GetValueOrDefault();

        internal static T Call<T>(ref T? value) where T : struct => Apply(ref value);
    }
}
