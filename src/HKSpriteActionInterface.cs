/*
 * Contract for driving a sprite's Animator and facing: instant rotation, timed turns toward a
 * point or transform with an optional callback, and idle or run.
 */
using UnityEngine;

public interface HKSpriteActionInterface {
    Animator HKAnimator { get; set; }

    void Rotate(float _angle);

    void RotateToTargetByPoint(Vector3 _targetPos, float _duration = 0.1f, bool _currectY = true, System.Action _rotationEvent = null);

    void RotateToTargetByTransform(Transform _targeTransform, float _duraction = 0.1f, bool _currectY = true, System.Action _rotateFinish = null);

    void Idle();
    void Run();
}
