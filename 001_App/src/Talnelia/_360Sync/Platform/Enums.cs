/*
 * ScheduledTaskStatus pins its numbers explicitly, while ErrorType numbers from None = 0 in
 * declaration order, so reordering it shifts values.
 */
namespace Talnelia._360Sync.Platform {
    public enum ScheduledTaskStatus {
        Success = 0,        
        Failed = 1,
        Expired = 2,
    }
}

namespace Talnelia._360Sync.Platform {
    public enum ErrorType {
        None,
        BadRequest,
        Unauthorized,        
        NoConnect,
        NoLogin,
        ActivationFailed,
        InActiveLicense_ContactAdmin,
        InActiveLicense_MachineLimitReached,
    }
}
