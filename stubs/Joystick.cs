// Stand-in for the on-screen joystick asset (see README.md): Horizontal in [-1, 1], read from the
// input axis that the public field names, so each car's stick moves on its own.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public string axisName = "Horizontal";

    public float Horizontal => Mathf.Clamp(Input.GetAxis(axisName), -1, 1);
}
