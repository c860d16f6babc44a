/*
 * Wraps a raw window handle so it can be passed where Windows Forms expects an IWin32Window owner.
 */
using System;
using System.Windows.Forms;

namespace WelvaVia;
internal class IntPtrAsWindow : IWin32Window {
	public IntPtrAsWindow(IntPtr hwnd) {
		Handle = hwnd;
	}
	public IntPtr Handle { get; }
}
