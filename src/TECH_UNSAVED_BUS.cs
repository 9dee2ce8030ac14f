/*
 * Shuttles a transport between its DockStation and a distant BuildID 209 building taken from the
 * territories' building lists, cycling idle, outbound (State 1) and return (State 2). Update moves
 * a logical point, VirtualCoord: it climbs to a work height, travels horizontally, then descends,
 * and each stop lasts ActTime (12 s) after touchdown. SmoothCoord is passed to H.Flow toward
 * VirtualCoord, and the transform is placed at that smoothed point plus a small sine wobble.
 * DockStation must be assigned before Start.
 */
using UnityEngine;

public class TECH_UNSAVED_BUS : MonoBehaviour
{
    void Awake()
    {
        // A random starting work height; it is replaced each time a job is taken.
        MyWorkHeight = UnityEngine.Random.Range(3f, 6f);
        StartCoord = transform.position;
    }

    Vector3 StartCoord;
    Vector3 FlightCoord;
    Vector3 DeltaToCoord;

    public BLD DockStation;// также склад спаунера
    public BLD FlyTo;//самый близкий склад

    Vector3 OffsetStabilize;
    float Sin1;
    float Sin2;

    float MyWorkHeight = 20f;
    void Start()
    {
        FlightCoord = SmoothCoord = VirtualCoord = transform.position;
        Rot = transform.rotation.eulerAngles.y * H.DEG2RAD;
        TargRot = TargRot1 = TargRot2 = Rot;

        Sin1 = Random.Range(0, H.PI2);
        Sin2 = Random.Range(0, H.PI2);
        // DockStation is read here, so it must be set before Start runs.
        MyTerra = DockStation.MyTerra;
    }


    float TargRot;
    float TargRot1;
    float TargRot2;
    Vector3 BuildsDelta;
    float Rot;




    Vector3 NextPos = Vector3.zero;


    float speed;
    Vector3 VirtualCoord;
    Vector3 SmoothCoord;
    float ActTime = 12f;
    TERRA MyTerra;
    float ActTimer = 0f;

    // 0 - Ожидает
    // 1 полетел к FlyTo
    // 2 полетел к DockStation
    public int State = 0;

    float SrchReq = 0.1f;
    void Update()
    {
        // Two phases advance at rates 1 and 0.7 per second and wrap at H.PI2. They drive a small
        // wobble added at the end.
        Sin1 += Time.deltaTime;
        Sin2 += Time.deltaTime * 0.7f;
        if (Sin1 > H.PI2) Sin1 -= H.PI2;
        if (Sin2 > H.PI2) Sin2 -= H.PI2;


        OffsetStabilize = new Vector3(H.RADcos(Sin1), H.RADsin(Sin2), H.RADsin(Sin1 + 0.4f));
        if (State == 0)
        {
            SrchReq -= Time.deltaTime;
            if (SrchReq <= 0)
            {
                SrchReq = UnityEngine.Random.Range(3.3f, 3f);
                int Start = 0;
                int Finish = 3;
                // Normally territories 0 to 2 are searched; a dock on territory ID 11 searches
                // only territory 4. In simulation mode only territory 2 is searched, once per
                // search.
                if (DockStation.MyTerra.ID == 11) { Start = 4; Finish = 5; }
                for (int T = Start; T < Finish; T++)
                {
                    if (USER_UI.SIMULATION) T = 2;
                    if (USER_UI.singletone.TerraFuncLink[T].AllBldsBOOL.Length != 0)
                    {
                        bool HaveWork = false;
                        for (int R = 0; R < USER_UI.singletone.TerraFuncLink[T].AllBldsBOOL.Length; R++)
                        {
                            if (USER_UI.singletone.TerraFuncLink[T].AllBldsBOOL[R] && USER_UI.singletone.TerraFuncLink[T].AllBlds[R].BuildID == 209 // Если склад и работает уголь
                                                                                   && USER_UI.singletone.TerraFuncLink[T].AllBlds[R] != DockStation)// и не сам себе
                            {
                                // Each matching building is taken only 20% of the time, and only
                                // if its squared distance from the dock exceeds 220, about 14.8
                                // units.
                                if (UnityEngine.Random.value > 0.8f)
                                {
                                    if ((USER_UI.singletone.TerraFuncLink[T].AllBlds[R].transform.position - DockStation.transform.position).sqrMagnitude > 220f)
                                    {
                                        State = 1;
                                        FlyTo = USER_UI.singletone.TerraFuncLink[T].AllBlds[R];
                                        // The work height is rebuilt from -100: first raised to
                                        // the dock's parking height plus 0.5, then to at least
                                        // FlyTo's plus 0.5, then lifted by a random 0.5 to 3. With
                                        // parking heights 2 and 4, this gives 5 to 7.5.
                                        MyWorkHeight = -100f;
                                        //начиниам в водичку поднимать - а то чё то разбитые окна экран отвлекают
                                        if (MyWorkHeight < DockStation.ParkingPlace.position.y + 6) MyWorkHeight = DockStation.ParkingPlace.position.y + 0.5f;
                                        if (MyWorkHeight < FlyTo.ParkingPlace.position.y + 0.5f) MyWorkHeight = FlyTo.ParkingPlace.position.y + 0.5f;
                                        MyWorkHeight += UnityEngine.Random.Range(0.5f, 3f);//и учитываем рандом, типа трансп на разных высотах ездят, а то ровный ряд



                                        NextPos = FlyTo.ParkingPlace.position;
                                        // Both travel headings are fixed when the job is taken, so
                                        // a moving FlyTo changes the target position but not the
                                        // heading.
                                        TargRot1 = H.GetAngle2D(NextPos.x, NextPos.z, DockStation.ParkingPlace.position.x, DockStation.ParkingPlace.position.z) + H.PI05;
                                        TargRot2 = H.GetAngle2D(DockStation.ParkingPlace.transform.position.x, DockStation.ParkingPlace.transform.position.z, NextPos.x, NextPos.z) + H.PI05;
                                        HaveWork = true;
                                        break;

                                    }
                                }
                            }

                        }
                        if (HaveWork) break;
                    }
                    if (USER_UI.SIMULATION) break;
                }
            }
        }
        else
        if (State == 1)
        {



            // If FlyTo is destroyed, FlightCoord keeps its last value and the trip still finishes
            // there.
            if (FlyTo != null) FlightCoord = FlyTo.ParkingPlace.transform.position;

            // ActTimer counts only after the descent is done, so each state ends about 12 seconds
            // after touchdown.
            if (ActTimer > ActTime)
            {
                ActTimer = 0f;
                FlyTo = null;
                State = 2;
            }

        }
        else
      if (State == 2)
        {

            FlightCoord = DockStation.ParkingPlace.transform.position;
            if (ActTimer > ActTime)
            {
                ActTimer = 0f;
                FlyTo = null;
                State = 0;
            }

        }
        // Only the horizontal distance decides whether to travel or to settle.
        DeltaToCoord = FlightCoord - VirtualCoord;
        DeltaToCoord.y = 0;
        // The travel threshold is scaled by H.UserSlowMo.
        if (DeltaToCoord.sqrMagnitude > 0.7f * H.UserSlowMo)
        {
            DeltaToCoord = Vector3.Normalize(DeltaToCoord);
            speed = 5f;
            if (USER_UI.singletone.OWERRIDEID == 4) speed *= 1f - USER_UI.singletone.OWER_FADE * 0.25f;
            if (USER_UI.singletone.OWERRIDEID == 7) speed *= 1f - USER_UI.singletone.OWER_FADE * 0.45f;

            float VirtCoordY = MyWorkHeight;
            if (VirtCoordY < VirtualCoord.y && VirtualCoord.y > -10f) VirtCoordY = MyWorkHeight;
            // Below the work height the transport only climbs and does not move sideways, so every
            // leg starts with a vertical lift.
            if (VirtualCoord.y < VirtCoordY)//летит вверх
            {
                H.Fade(ref VirtualCoord.y, MyWorkHeight, 5f);
                if (State == 1) TargRot = TargRot1;
                if (State == 2) TargRot = TargRot2;
            }
            else
            {
                VirtualCoord += DeltaToCoord * speed * Time.deltaTime;
                if (State == 1) TargRot = TargRot1;
                if (State == 2) TargRot = TargRot2;
            }
        }
        else
        {
            // Once close, x and z snap to the target and only the descent remains.
            VirtualCoord.x = FlightCoord.x;
            VirtualCoord.z = FlightCoord.z;
            if (VirtualCoord.y > FlightCoord.y)
            {
                H.Fade(ref VirtualCoord.y, FlightCoord.y, 5f);
                if (State == 1) TargRot = FlyTo.ParkingPlace.rotation.eulerAngles.y * H.DEG2RAD;
                if (State == 2) TargRot = DockStation.ParkingPlace.rotation.eulerAngles.y * H.DEG2RAD;
            }
            else
              if (State == 1 || State == 2) ActTimer += Time.deltaTime;

        }

        H.AngularFlow_RAD(ref Rot, TargRot, 14, 15);

        // Pitch follows the gap between the logical and the smoothed height, three degrees per
        // unit.
        transform.rotation = Quaternion.Euler((VirtualCoord.y - transform.position.y) * 3f, Rot * H.RAD2DEG, 0);

        // H.Flow is called twice per frame on the same pair of points.
        H.Flow(ref SmoothCoord, VirtualCoord, 11, 12);
        H.Flow(ref SmoothCoord, VirtualCoord, 11, 12);
        transform.position = SmoothCoord + OffsetStabilize * 0.01f;

    }
}
