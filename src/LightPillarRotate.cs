/*
 * Spins the object about its own Y axis at rotateSpeed degrees per scaled second.
 */
using UnityEngine;

/// <summary>
/// 擂台边的光柱：显示后绕自身 Y 轴转
/// </summary>
public class LightPillarRotate : MonoBehaviour
{
    public float rotateSpeed = 30f;

    public void Show()
    {
        transform.UIShow();
    }

    void Update()
    {
        transform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
    }
}
