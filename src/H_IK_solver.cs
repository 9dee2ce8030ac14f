/*
 * Aims a bone chain by trial rotations. The root turns about Y to face Current in the XZ plane,
 * then up to 14 passes nudge each bone's Z angle until Ending is within FinalPrecission of
 * Current.
 */
using UnityEngine;

public class H_IK_solver : MonoBehaviour
{
    public Transform[] Bones;
    public float[] Bones_rotZ;
    public Transform Ending;
    public Transform Current;
    public float FinalPrecission;
    float[] Bone_mass;

    void Awake()
    {
        // The target is detached so it keeps its world position when the rig moves, and its mesh
        // is hidden.
        Current.parent = null;
        Current.GetComponent<MeshRenderer>().enabled = false;
    }
    void LateUpdate()
    {
        float defspeed = 12 * Time.deltaTime;
        float speedAdd = 4 * Time.deltaTime;
        // The H.GetAngle2D result is multiplied by Rad2Deg and 90 is added to give the yaw.
        float angle = H.GetAngle2D(transform.position.x, transform.position.z, Current.position.x, Current.position.z) * Mathf.Rad2Deg + 90;
        transform.rotation = Quaternion.Euler(0, angle, 0);


        for (int i = 0; i < 14; i++)
        {
            float dist = (Ending.position - Current.position).magnitude;
            if (dist > FinalPrecission)
            {
                for (int ii = Bones.Length - 1; ii >= 0; ii--)
                {
                    // Bones later in the chain turn faster: at 60 fps dt is about 0.0167, which
                    // gives 0.2 degrees for bone 0 and 0.4 for bone 3.
                    float speed = defspeed + speedAdd * ii;
                    Bones_rotZ[ii] += speed;


                    Bones[ii].localRotation = Quaternion.Euler(0, 0, Bones_rotZ[ii]);
                    

                    // Each trial is judged against the distance taken at the start of the pass. If
                    // both +speed and -speed make it larger, the angle goes back to its old value.
                    if ((Ending.position - Current.position).magnitude > dist)
                    {
                        Bones_rotZ[ii] -= speed * 2;
                        Bones[ii].localRotation = Quaternion.Euler(0, 0, Bones_rotZ[ii]);

                        if ((Ending.position - Current.position).magnitude > dist)
                        {
                            Bones_rotZ[ii] += speed;
                            Bones[ii].localRotation = Quaternion.Euler(0, 0, Bones_rotZ[ii]);
                        }
                    }
                }
            }
            else
            {
                break;
            }
        }
    }
}
