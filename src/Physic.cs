/*
 * Advances and turns physics bodies each frame, and snapshots two bodies when they touch. Move
 * gates on MovementActive, eases speed through Accelerate, then shifts the transform by a bump
 * displacement or by Velocity. Rotate eases the facing toward DesiredDirection.
 * CreateCollisionData records both bodies against one shared contact point.
 */
using UnityEngine;

public static class Physic
{
    public static CollisionData CreateCollisionData(PhysicBody _This, PhysicBody _Collided, Vector3 _CollisionPoint, Vector3 _VelocityPostCollision)
    {
        return new CollisionData
        {
            ThisPlayer = SavePlayerData(_This, _CollisionPoint),
            CollidedPlayer = SavePlayerData(_Collided, _CollisionPoint),
            CollisionPoint = _CollisionPoint,
            VelocityPostCollision = _VelocityPostCollision,
            IsAllyCollision = _This.Player.Team == _Collided.Player.Team,
            IsHumanCollision = _This.Player.PlayerType != PlayerType.IA || _Collided.Player.PlayerType != PlayerType.IA
        };
    }
    static PlayerDataBuffer SavePlayerData(PhysicBody _Body, Vector3 _CollisionPoint)
    {
        return new PlayerDataBuffer
        {
            Position = _Body.transform.position,
            State = _Body.State,
            Velocity = new Velocity(_Body.Speed, _Body.BumpSpeed, _Body.Direction, _Body.BumpDirection),
            IsPlayerAttacking = IsFrontCollision(_CollisionPoint, _Body),
            IsBallHolder = _Body.BallHolder,
        };
    }
    static bool IsFrontCollision(Vector3 _CollisionPoint, PhysicBody _Body)
    {
        // Both points are flattened to the ground plane first, so a height difference cannot turn
        // a side hit into a front or back one.
        Vector3 collisionDirection = (_CollisionPoint.Flat() - _Body.transform.position.Flat()).normalized;
        float dotProduct = Vector3.Dot(_Body.transform.forward, collisionDirection);
        // A dot above -0.5 means the contact lies less than 120 degrees from forward. Only the
        // rear 120-degree arc counts as not attacking, so a contact straight to the side (dot 0)
        // is still a front hit.
        return dotProduct > -0.5f;
    }
    public static void Move(PhysicBody _Body)
    {
        if (!_Body.MovementActive) return;

        Accelerate(_Body);

        // Apply bump velocity
        if (_Body.State == MoveState.Bumped) _Body.transform.Translate((_Body.BumpDirection * _Body.BumpSpeed) * Time.deltaTime, Space.World);
        else _Body.transform.Translate(_Body.Velocity, Space.World);
    }
    static void Accelerate(PhysicBody _Body)
    {
        bool isAccelerating = _Body.Speed < _Body.DesiredSpeed;

        float acceleration = isAccelerating ? _Body.Acceleration : _Body.Deceleration;
        // While slowing, any speed under 10 is zeroed before the lerp. With DesiredSpeed 0 the
        // body stops at once instead of creeping toward zero.
        if (!isAccelerating && _Body.Speed < 10) _Body.Speed = 0;
        _Body.Speed = Mathf.Lerp(_Body.Speed, _Body.DesiredSpeed, acceleration * Time.deltaTime);
    }
    public static void Rotate(PhysicBody _Body)
    {
        if (!_Body.RotationActive) return;

        // The lerp factor is deltaTime times AngularSpeed, so a larger AngularSpeed turns faster.
        // A factor of 1 or more lands exactly on DesiredDirection.
        Vector3 currentRotation = Vector3.Lerp(_Body.Direction, _Body.DesiredDirection, Time.deltaTime * _Body.AngularSpeed);

        if (_Body.DesiredDirection != _Body.Direction)
            _Body.transform.rotation = Quaternion.LookRotation(currentRotation, Vector3.up);
    }
}
