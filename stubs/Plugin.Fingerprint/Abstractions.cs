// Stand-in for Plugin.Fingerprint.Abstractions (NuGet Plugin.Fingerprint): the sensor interface,
// its request and result types and the enums the app reads.
namespace Plugin.Fingerprint.Abstractions;

public interface IFingerprint
{
    Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false);

    Task<FingerprintAvailability> GetAvailabilityAsync(bool allowAlternativeAuthentication = false);

    Task<AuthenticationType> GetAuthenticationTypeAsync();

    Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig,
        CancellationToken cancellationToken = default);
}

public enum FingerprintAvailability
{
    Available,
    NoImplementation,
    NoApi,
    NoPermission,
    NoSensor,
    NoFingerprint,
}

public enum AuthenticationType
{
    None,
    Fingerprint,
    Face,
}

public enum FingerprintAuthenticationResultStatus
{
    Unknown,
    Succeeded,
    FallbackRequested,
    Failed,
    Canceled,
    TooManyAttempts,
    UnknownError,
    NotAvailable,
    Denied,
}

/// <summary>
/// Keeps only the title and reason, unlike the library's class, which also has settable
/// CancelTitle, FallbackTitle, AllowAlternativeAuthentication and ConfirmationRequired options.
/// </summary>
public class AuthenticationRequestConfiguration
{
    public AuthenticationRequestConfiguration(string title, string reason)
    {
        Title = title;
        Reason = reason;
    }

    public string Title { get; }
    public string Reason { get; }
}

public class FingerprintAuthenticationResult
{
    public FingerprintAuthenticationResultStatus Status { get; set; }
    public bool Authenticated => Status == FingerprintAuthenticationResultStatus.Succeeded;
    public string ErrorMessage { get; set; }
}
