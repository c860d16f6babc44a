/*
 * Declares an internal callback signature receiving a sender object and StatusChangedArgs.
 */
namespace App {
	internal delegate void StatusChangedHandler(object sender, StatusChangedArgs e);
}
