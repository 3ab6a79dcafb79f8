// Stand-in for Plugin.Fingerprint.CrossFingerprint (NuGet Plugin.Fingerprint): the phone's
// biometric sensor. It answers as FingerprintSensor says; by default the phone has no sensor.
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint;

public static class CrossFingerprint
{
    public static IFingerprint Current { get; set; } = new SensorFingerprint();
}

/// <summary>The sensor's state, set by the host from the phone's settings.</summary>
public static class FingerprintSensor
{
    /// <summary>NoSensor: no sensor; NoFingerprint: a sensor with nothing enrolled; Available: enrolled.</summary>
    public static FingerprintAvailability Availability { get; set; } = FingerprintAvailability.NoSensor;

    /// <summary>The kind of sensor, when there is one.</summary>
    public static AuthenticationType Type { get; set; } = AuthenticationType.Fingerprint;

    /// <summary>What the next authentication ends with (the user's finger or face).</summary>
    public static FingerprintAuthenticationResultStatus AuthenticationResult { get; set; } =
        FingerprintAuthenticationResultStatus.Succeeded;

    /// <summary>The request of the last authentication, as the sensor dialog would show it.</summary>
    public static AuthenticationRequestConfiguration LastRequest { get; internal set; }
}

class SensorFingerprint : IFingerprint
{
    static bool HasSensor => FingerprintSensor.Availability is not (FingerprintAvailability.NoSensor
        or FingerprintAvailability.NoApi or FingerprintAvailability.NoImplementation);

    public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) =>
        Task.FromResult(FingerprintSensor.Availability == FingerprintAvailability.Available);

    public Task<FingerprintAvailability> GetAvailabilityAsync(bool allowAlternativeAuthentication = false) =>
        Task.FromResult(FingerprintSensor.Availability);

    public Task<AuthenticationType> GetAuthenticationTypeAsync() =>
        Task.FromResult(HasSensor ? FingerprintSensor.Type : AuthenticationType.None);

    public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig,
        CancellationToken cancellationToken = default)
    {
        FingerprintSensor.LastRequest = authRequestConfig;
        var status = FingerprintSensor.Availability == FingerprintAvailability.Available
            ? FingerprintSensor.AuthenticationResult
            : FingerprintAuthenticationResultStatus.NotAvailable;
        return Task.FromResult(new FingerprintAuthenticationResult { Status = status });
    }
}
