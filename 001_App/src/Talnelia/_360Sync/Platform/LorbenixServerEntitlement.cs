/*
 * A plain record of one server entitlement: its id, whether it is authorized, and a machine name
 * and IP, all settable and starting as null or false.
 */
namespace Talnelia._360Sync.Platform
{
    public class LorbenixServerEntitlement
    {
        private string _serverEntitlementId;
        private bool _isAuthorized;
        private string _machineName;
        private string _machineIP;

        public LorbenixServerEntitlement()
        {
        }

        public string ServerEntitlementId { get => _serverEntitlementId; set => _serverEntitlementId = value; }
        public bool IsAuthorized { get => _isAuthorized; set => _isAuthorized = value; }
        public string MachineName { get => _machineName; set => _machineName = value; }
        public string MachineIP { get => _machineIP; set => _machineIP = value; }
    }
}
