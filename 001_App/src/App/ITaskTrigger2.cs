/*
 * Exposes a native Task Scheduler trigger to .NET through COM interop as a dual interface, so each
 * property access is marshalled to the native object. The members must keep this order, because
 * for a COM-imported interface the runtime builds vtable slots from its own declared members in
 * sequence, not from the base ITrigger.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.TaskScheduler;

namespace App
{
	/// <summary>
	/// The GUID must match the native interface's identity, or casting a native trigger to this
	/// interface fails.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("D45B0167-9653-4EEF-B94F-0732CA7AF251")]
	[SuppressUnmanagedCodeSecurity]
	internal interface ITaskTrigger2 : ITrigger
	{
		TaskTriggerType Type { get; }

		string Name {
			// String properties cross as COM BSTR values.
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		IRepetitionPattern Repetition {
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[param: MarshalAs(UnmanagedType.Interface)]
			[param: In]
			set;
		}

		string StartBoundary {
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		string EndBoundary {
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		string ExecutionTimeLimit {
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		bool Enabled {
			get;
			[param: In]
			set;
		}

		string Description {
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		string Name6 {
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		ITriggerSettings Settings {
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[param: MarshalAs(UnmanagedType.Interface)]
			[param: In]
			set;
		}
	}
}
