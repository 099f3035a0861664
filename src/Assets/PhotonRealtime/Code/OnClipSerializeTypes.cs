/// <summary>
/// Used to define the Option what to serialize in an OnPhotonSerializeRigidBody() callback: only linear velocity, onlye angular velocity, or both.
/// This can be used as option for Photon's components "PhotonRigidBodyView" and "PhotonRigidBody2DView".
/// </summary>
public enum OnSerializeRigidBody { OnlyVelocity = 0, OnlyAngularVelocity, All}

/// <summary>Defines which transform properties are synchronized when using a PhotonTransformView.</summary>
/// <remarks>PhotonTransformView uses this to serialize Position, Rotation, or Scale or all three.</remarks>
public enum OnSerializeTransform { OnlyPosition = 0, OnlyRotation, OnlyScale, PositionAndRotation, All }
