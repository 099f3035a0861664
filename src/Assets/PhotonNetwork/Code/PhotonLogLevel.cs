/// <summary>Enumerates available log levels for Photon. The order of values aims to make checks easier.</summary>
/// \ingroup optionalGui
public enum PhotonLogLevel { ErrorsOnly, Informational, Full }
