/*
 * Gives this object a hand-held sway: each frame it builds a target rotation from Perlin noise
 * around a fixed pitch of AngleX and eases toward it. The noise runs faster and stronger in any
 * frame where Target has moved since the previous one.
 */
using UnityEngine;

public class my_cam_bure : MonoBehaviour
{
    public float AngleX = 15.0f;
    public float AngleAttenRate = 5.0f;
    public float NoiseSpeed = 0.5f;
    public float MoveNoiseSpeed = 1.5f;
    public float NoiseCoeff = 1.3f;
    public float MoveNoiseCoeff = 2.2f;
    public Transform Target;
    public Camera Camera;
    private Vector3 prevTargetPos;


    void Start()
    {
        prevTargetPos = Target.position;
    }

    void Update()
    {
        // Any change in position counts as moving; Unity's Vector3 inequality is an approximate
        // comparison.
        bool isMoving = (Target.position != prevTargetPos);
        prevTargetPos = Target.position;
        
        float noiseSpeed = isMoving ? MoveNoiseSpeed : NoiseSpeed;
        float noiseCoeff = isMoving ? MoveNoiseCoeff : NoiseCoeff;

        float time = Time.time * noiseSpeed;

        // PerlinNoise returns roughly 0 to 1, so with NoiseCoeff 1.3 the pitch sways between about
        // 15 and 16.3 degrees. The different offsets keep the axes from moving in step.
        float noiseX = Mathf.PerlinNoise(time, time + 5) * noiseCoeff;
        float noiseY = Mathf.PerlinNoise(time + 10, time + 15) * noiseCoeff;
        float noiseZ = Mathf.PerlinNoise(time + 25, time + 20) * noiseCoeff * 0.5f;

        Vector3 noise = new Vector3(noiseX, noiseY, noiseZ);

        Quaternion targetRotation = Quaternion.Euler(AngleX + noise.x, noise.y, noise.z);

        // The Slerp factor is deltaTime × AngleAttenRate, for example 0.016 × 5 = 0.08 of the
        // remaining gap each frame at 60 fps.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * AngleAttenRate);
    }
}
