namespace App
{
    public sealed partial class ApiClient2
	{
	}
}
