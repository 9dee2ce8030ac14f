using UnityEngine;

public partial class USER_UI : MonoBehaviour
{
    // the side of a cell of the colonies' building grid
    const float GridCell = 5f;

    // a build list's button: its building's ghost to place
    public void BuildListChoose(int ID)
    {
        BldID = ID;
        GhostBuild();
    }

    // the ghost follows the pointer on the colony's grid, turns with the rotate keys, shows whether its place is free; a
    // left click on a free place builds
    void GhostFollow()
    {
        if (GhostOfPrebuild == null || BldID < 0 || !GridOfPrebuild.gameObject.activeSelf || CurrentTerra == null)
        {
            return;
        }
        FramesOfGhost++;
        BLD bld = BuildPrefabs[BldID].GetComponent<BLD>();
        // a side building turns to any of the four walls; 360 means it doesn't turn
        float step = bld.CanRot90 || bld.ImSideBuilding ? 90f : bld.CanRot180 ? 180f : 360f;
        if (Input.GetKeyDown((KeyCode)H.singletone.Key_Map[6])) BuildRot -= step;
        if (Input.GetKeyDown((KeyCode)H.singletone.Key_Map[7])) BuildRot += step;
        BuildRot = Mathf.Repeat(Mathf.Round(BuildRot / step) * step, 360f);
        BuildRotINT = Mathf.RoundToInt(BuildRot / 90f) % 4;

        // the ground plan: the collider's size, turned
        BoxCollider box = BuildPrefabs[BldID].GetComponent<BoxCollider>();
        Vector3 size = box != null ? box.size : new Vector3(GridCell, 1f, GridCell);
        if (BuildRotINT % 2 == 1) size = new Vector3(size.z, size.y, size.x);

        Ray ray = H_camera.CurCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        bool onGround = Physics.Raycast(ray.origin, ray.direction, out RaycastHit hit, 5000f, RaycastTERRAonly) && hit.collider.GetComponent<TERRA>() == CurrentTerra;
        if (onGround)
        {
            RaycastCursor = hit.point;
            Vector3 local = hit.point - CurrentTerra.transform.position;
            GridOfPrebuild.position = CurrentTerra.transform.position + new Vector3(GridSnap(local.x, size.x), local.y, GridSnap(local.z, size.z));
        }
        GridOfPrebuild.rotation = GhostOfPrebuild.rotation = Quaternion.Euler(0f, BuildRot, 0f);
        GhostOfPrebuild.position = GridOfPrebuild.position;

        // the ground plan a little inside its edges: a neighbour wall to wall leaves it free
        Vector3 half = new Vector3(size.x * 0.5f - 0.1f, 0.4f, size.z * 0.5f - 0.1f);
        bool free = onGround && !Physics.CheckBox(GridOfPrebuild.position + Vector3.up * 0.5f, half, H.ZeroAngle, RaycastBLDonly);
        GhostSetColor(free);
        // the click that chose the building is no click on the ground
        if (H.Input_Click[0] && !H.Input_OverGui && FramesOfGhost > 1 && free)
        {
            ConfirmBuildFromGhost();
        }
    }

    // a building whose side spans an odd number of cells stands in the middle of a cell, an even one on a grid line
    static float GridSnap(float v, float side)
    {
        float offset = Mathf.RoundToInt(side / GridCell) % 2 == 1 ? GridCell * 0.5f : 0f;
        return Mathf.Round((v - offset) / GridCell) * GridCell + offset;
    }
}
