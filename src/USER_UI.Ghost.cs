/*
 * Turns the player's chosen building into a placement ghost, then into construction sites, and
 * also handles cancelling. GhostBuild clones the building prefab and strips it to a bare visual on
 * layer 21. It turns on the one footprint indicator that matches the building's size.
 * ConfirmBuildFromGhost reads that indicator to pick the under-construction prefab and copies the
 * build prices onto it. CancelBuild destroys the ghost and resets the selection. All three share
 * BldID, GhostOfPrebuild, GridOfPrebuild and the PrebuildSize objects, so GhostBuild must run
 * before either of the others.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class USER_UI : MonoBehaviour
{
    /// <summary>
    /// Starts placement for the building in BldID. When CurrentTerra.ID is 10, it creates a
    /// construction site at BuildHere right away and no ghost is made. Otherwise it builds a
    /// visual-only ghost and shows the placement grid and build panel.
    /// </summary>
    public void GhostBuild()
    {
        
        // Runs only while LocaRegenBTN is visible, and hides it so this part runs once. It then
        // reorders the Metal values of the three TerraFuncLink entries.
        if (singletone.LocaRegenBTN.activeSelf == true)
        {
            singletone.LocaRegenBTN.SetActive(false);
            // Stays -1 when CurrentTerra matches none of the three entries, and then none of the
            // swaps below happen.
            int NewTerraFunc = -1;
            if (CurrentTerra.ID == TerraFuncLink[0].ID) { NewTerraFunc = 0; }
            if (CurrentTerra.ID == TerraFuncLink[1].ID) { NewTerraFunc = 1; }
            if (CurrentTerra.ID == TerraFuncLink[2].ID) { NewTerraFunc = 2; }
            // Each pair of swaps moves the largest Metal of the three into the current entry.
            // Example: Metal [2,5,3] with current 0 gives [5,2,3] after the first swap, and the
            // second swap does nothing because 5 is not less than 3.
            if (NewTerraFunc == 0 && TerraFuncLink[NewTerraFunc].Metal < TerraFuncLink[1].Metal)
            {
                float s = TerraFuncLink[1].Metal;
                TerraFuncLink[1].Metal = TerraFuncLink[NewTerraFunc].Metal;
                TerraFuncLink[NewTerraFunc].Metal = s;
            }
            if (NewTerraFunc == 0 && TerraFuncLink[NewTerraFunc].Metal < TerraFuncLink[2].Metal)
            {
                float s = TerraFuncLink[2].Metal;
                TerraFuncLink[2].Metal = TerraFuncLink[NewTerraFunc].Metal;
                TerraFuncLink[NewTerraFunc].Metal = s;
            }
            if (NewTerraFunc == 1 && TerraFuncLink[NewTerraFunc].Metal < TerraFuncLink[0].Metal)
            {
                float s = TerraFuncLink[0].Metal;
                TerraFuncLink[0].Metal = TerraFuncLink[NewTerraFunc].Metal;
                TerraFuncLink[NewTerraFunc].Metal = s;
            }
            if (NewTerraFunc == 1 && TerraFuncLink[NewTerraFunc].Metal < TerraFuncLink[2].Metal)
            {
                float s = TerraFuncLink[2].Metal;
                TerraFuncLink[2].Metal = TerraFuncLink[NewTerraFunc].Metal;
                TerraFuncLink[NewTerraFunc].Metal = s;
            }
            if (NewTerraFunc == 2 && TerraFuncLink[NewTerraFunc].Metal < TerraFuncLink[1].Metal)
            {
                float s = TerraFuncLink[1].Metal;
                TerraFuncLink[1].Metal = TerraFuncLink[NewTerraFunc].Metal;
                TerraFuncLink[NewTerraFunc].Metal = s;
            }
            if (NewTerraFunc == 2 && TerraFuncLink[NewTerraFunc].Metal < TerraFuncLink[0].Metal)
            {
                float s = TerraFuncLink[0].Metal;
                TerraFuncLink[0].Metal = TerraFuncLink[NewTerraFunc].Metal;
                TerraFuncLink[NewTerraFunc].Metal = s;
            }
        }
        if (CurrentTerra.ID == 10)
        {
            // Prefab slot 13 is used here for every building, and the real building to finish is
            // recorded in BuildIt.
            GameObject Raskladbuilding = GameObject.Instantiate(singletone.BuildUnderConstructPrefab[13],
            BuildHere.transform.position, BuildHere.transform.rotation);
            BLD Raskladbuilding_BLD = Raskladbuilding.GetComponent<BLD>();
            Raskladbuilding_BLD.BuildIt = USER_UI.BldID;
            // Copies the eight material prices and the ICmoney price from the finished prefab, so
            // the site asks for the same cost as the building.
            Raskladbuilding_BLD.Tov_REQ[(int)ResType.Metall] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Metal;
            Raskladbuilding_BLD.Tov_REQ[(int)ResType.Water] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Water;
            Raskladbuilding_BLD.Tov_REQ[(int)ResType.Zerno] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Zerno;
            Raskladbuilding_BLD.Tov_REQ[(int)ResType.PumpCrystall] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Accum;
            Raskladbuilding_BLD.Tov_REQ[(int)ResType.Engine] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Engine;
            Raskladbuilding_BLD.Tov_REQ[(int)ResType.ZernoGrapes] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoGrapes;
            Raskladbuilding_BLD.Tov_REQ[(int)ResType.ZernoSalad] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoSalad;
            Raskladbuilding_BLD.Tov_REQ[(int)ResType.ZernoFruit] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoFruit;
            Raskladbuilding_BLD.Prod_REQ_ICmoney = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ICmoney;
            // DestroyImmediate removes the BuildHere marker at once rather than at frame end.
            GameObject.DestroyImmediate(BuildHere.gameObject);
            BuildProperties.SetActive(false);
            NeedRefresh = true;
            CurrentTerra.RequestBldReset = 3;
        }
        else
        {
            BuildList.SetActive(false);
            FramesOfGhost = 0;
            BuildNewBtn.gameObject.SetActive(false);
            BuildPanel.SetActive(true);
            // Labels the two panel keys with the KeyCode names stored in Key_Map slots 6 and 7.
            BuildPanelKeyQ.text = ((KeyCode)H.singletone.Key_Map[6]).ToString();
            BuildPanelKeyR.text = ((KeyCode)H.singletone.Key_Map[7]).ToString();
            // Int Random.Range excludes its upper bound, so ID 16 becomes one of 16 to 21, 129 one
            // of 129 to 134, and 193 one of 193 to 198. ConfirmBuildFromGhost rolls again within
            // the same range.
            if (BldID == 16) { BldID = Random.Range(16, 22); }
            if (BldID == 129) { BldID = Random.Range(129, 135); }
            if (BldID == 193) { BldID = Random.Range(193, 199); }
            // The copy is made at the origin, and the grid is expected to move it later through
            // GhostOfPrebuild.
            GameObject newGhost = GameObject.Instantiate(BuildPrefabs[BldID], Vector3.zero, H.ZeroAngle);
            if (newGhost.GetComponent<BLD>().Prod_REQ_Animation != null){newGhost.GetComponent<BLD>().Prod_REQ_Animation.Stop();}
            if (newGhost.GetComponent<BLD>().AnimationDecor != null) { newGhost.GetComponent<BLD>().AnimationDecor.Stop(); }
            if (newGhost.GetComponent<BLD>().AnimationDecor2 != null) { newGhost.GetComponent<BLD>().AnimationDecor2.Stop(); }
            //Destroy AdditionalColliders
            if (newGhost.GetComponent<BLD>().SpecialColliders.Length > 0) 
            {
                // Walks the array from the end while destroying its entries.
                for (int i = (newGhost.GetComponent<BLD>().SpecialColliders.Length - 1); i >= 0; i--){ Destroy(newGhost.GetComponent<BLD>().SpecialColliders[i]); }
            }
            //For statue never make sense to rise up
            if (BldID == 259)
            {
                newGhost.transform.GetChild(0).gameObject.SetActive(false);
            }
            //Destroy additional drones
            if (newGhost.GetComponent<BLD>().FireDrones.Length > 0)
            {
                // Removes drone slots 1 and 0 whenever the array has any entries.
                GameObject.DestroyImmediate(newGhost.GetComponent<BLD>().FireDrones[1]);
                GameObject.DestroyImmediate(newGhost.GetComponent<BLD>().FireDrones[0]);
            }

            //For Antikvar - always drone spitter
            if (BldID == 154)
            {
                newGhost.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            }
            // Clears the tag so the ghost does not carry the real building's tag.
            newGhost.tag = "Untagged";
            //Destroy Light, Trail FXs and Particles
            for (int i = 0; i < newGhost.GetComponent<BLD>().WorkEmmision.Length; i++){ Destroy(newGhost.GetComponent<BLD>().WorkEmmision[i]); }
            for (int i = 0; i < newGhost.GetComponent<BLD>().NightLight.Length; i++) { Destroy(newGhost.GetComponent<BLD>().NightLight[i]); }
            for (int i = 0; i < newGhost.GetComponent<BLD>().AlwaysLight.Length; i++) { Destroy(newGhost.GetComponent<BLD>().AlwaysLight[i]); }
            if (newGhost.GetComponent<BLD>().MyElevator != null) { Destroy(newGhost.GetComponent<BLD>().MyElevator); }
            // Destroy is deferred to the end of the frame, so the child still exists after the
            // first check. The Light check on the same index therefore still reads the same child.
            for (int i = newGhost.transform.childCount - 1; i >= 0; i--)
            {
                if (newGhost.transform.GetChild(i).GetComponent<ParticleSystem>() != null) { Destroy(newGhost.transform.GetChild(i).gameObject); }
                if (newGhost.transform.GetChild(i).GetComponent<Light>() != null) { Destroy(newGhost.transform.GetChild(i).gameObject); }
            }
            for (int i = newGhost.transform.childCount - 1; i >= 0; i--)
            {
                // Removes whole children on layers 10 and 12. For the other children, it removes
                // only the direct grandchildren that carry a ParticleSystem.
                if (newGhost.transform.GetChild(i).gameObject.layer == 10 || newGhost.transform.GetChild(i).gameObject.layer == 12)
                {
                    Destroy(newGhost.transform.GetChild(i).gameObject);
                }
                else
                {
                    for (int i2 = newGhost.transform.GetChild(i).childCount - 1; i2 >= 0; i2--)
                    {
                        if (newGhost.transform.GetChild(i).GetChild(i2).GetComponent<ParticleSystem>() != null) { Destroy(newGhost.transform.GetChild(i).GetChild(i2).gameObject); }
                    }
                }
            }
            //Portal destroying
            if (newGhost.GetComponent<Portal>() != null)
            {
                // Removes the six BargeFX entries, every BargeAppearFx, the Barge and finally the
                // Portal component. This leaves only the portal's visual mesh in the ghost.
                Destroy(newGhost.GetComponent<Portal>().BargeFX[5].gameObject);
                Destroy(newGhost.GetComponent<Portal>().BargeFX[4].gameObject);
                Destroy(newGhost.GetComponent<Portal>().BargeFX[3].gameObject);
                Destroy(newGhost.GetComponent<Portal>().BargeFX[2].gameObject);
                Destroy(newGhost.GetComponent<Portal>().BargeFX[1].gameObject);
                Destroy(newGhost.GetComponent<Portal>().BargeFX[0].gameObject);
                for (int i = newGhost.GetComponent<Portal>().BargeAppearFx.Length - 1; i >= 0; i--)
                {
                    Destroy(newGhost.GetComponent<Portal>().BargeAppearFx[i].gameObject);
                }
                Destroy(newGhost.GetComponent<Portal>().Barge);
                Destroy(newGhost.GetComponent<Portal>());
            }
            // Turns on at most one footprint indicator, chosen from BldSizeID.
            // ConfirmBuildFromGhost reads these flags back to choose the construction prefab, so a
            // new size needs a matching line in both methods.
            PrebuildSize1.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 1);
            PrebuildSize2.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 2);
            // The bridge indicator covers building IDs 24 and 62, and the metro indicator covers
            // only 62. They can be on together with a size indicator.
            PrebuildSize2bridge.gameObject.SetActive(newGhost.GetComponent<BLD>().BuildID == 24 || newGhost.GetComponent<BLD>().BuildID == 62);
            PrebuildSize2metro.gameObject.SetActive(newGhost.GetComponent<BLD>().BuildID == 62);
            // For a bridge or metro, this shows the grid cells that sit on an active cliff marker,
            // following the grid setting in Settings.
            if (PrebuildSize2bridge.activeSelf || PrebuildSize2metro.activeSelf) { for (int i = 0; i < Grid.Length; i++) { if (NewCliff[i].activeSelf) { Grid[i].SetActive(H.singletone.Settings_GridInSett.isOn); } } }
            PrebuildSize3.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 3);
            PrebuildSize4.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 4);
            PrebuildSize6.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 6);
            PrebuildSize10.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 10);
            PrebuildSize11.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 11);
            PrebuildSize12.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 12);
            PrebuildSize13.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 13);
            PrebuildSize18.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 18);

            // Uses the non-short-circuit & operator. BldSizeID from 100 to 150 inclusive turns on
            // this indicator, and 80 to 85 inclusive turns on the next one.
            PrebuildSize100.SetActive(newGhost.GetComponent<BLD>().BldSizeID >= 100 & newGhost.GetComponent<BLD>().BldSizeID <=150);
            PrebuildSize80.SetActive(newGhost.GetComponent<BLD>().BldSizeID >= 80 & newGhost.GetComponent<BLD>().BldSizeID <= 85);
            PrebuildSize90.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 90);

            PrebuildSize3vert.SetActive(newGhost.GetComponent<BLD>().BldSizeID == 33);
            // Resets the subgrid rotation on every call, so a vertical building placed earlier
            // does not leave the grid turned.
            SubgridRot.localRotation = H.ZeroAngle;
            if (newGhost.GetComponent<BLD>().BldSizeID == 33)
            {
                // Size 33 is the vertical footprint, so the subgrid is turned 270 degrees about
                // its local z axis.
                SubgridRot.localRotation = Quaternion.Euler(0, 0, 270f); 
            }
            // Strips the root colliders and the audio source so the ghost cannot block raycasts or
            // play sounds.
            if (newGhost.GetComponent<BoxCollider>() != null) { Destroy(newGhost.GetComponent<BoxCollider>()); }
            if (newGhost.GetComponent<AudioSource>() != null) { Destroy(newGhost.GetComponent<AudioSource>()); }
            if (newGhost.GetComponent<MeshCollider>() != null) { Destroy(newGhost.GetComponent<MeshCollider>()); }
            // All reads of the ghost's BLD happen above this line, so this removal must stay after
            // them. It is immediate so the component does not run for the rest of the frame.
            GameObject.DestroyImmediate(newGhost.GetComponent<BLD>());
            GhostOfPrebuild = newGhost.transform;
            // Disables child colliders and removes the people, day-vehicle and bus behaviours that
            // would otherwise run on the ghost. The day vehicle's trail is hidden before its
            // component goes.
            for (int i = newGhost.transform.childCount - 1; i >= 0; i--)
            {
                if (GhostOfPrebuild.GetChild(i).GetComponent<Collider>() != null)
                {
                    GhostOfPrebuild.GetChild(i).GetComponent<Collider>().enabled = false;
                }
                if (newGhost.transform.GetChild(i).GetComponent<PeopSquare>() != null) { DestroyImmediate(newGhost.transform.GetChild(i).GetComponent<PeopSquare>()); }
                if (newGhost.transform.GetChild(i).GetComponent<TECH_UNSAVED_DAY>() != null) { newGhost.transform.GetChild(i).GetComponent<TECH_UNSAVED_DAY>().MyTrail.gameObject.SetActive(false); DestroyImmediate(newGhost.transform.GetChild(i).GetComponent<TECH_UNSAVED_DAY>()); }
                if (newGhost.transform.GetChild(i).GetComponent<TECH_UNSAVED_BUS>() != null) { DestroyImmediate(newGhost.transform.GetChild(i).GetComponent<TECH_UNSAVED_BUS>()); }

            }
            SetChildsLayer(GhostOfPrebuild, 21);//PlayerPrebuild
            GridOfPrebuild.gameObject.SetActive(true);
            // Shows the grid and colours the ghost, with true as the starting placement state.
            GhostSetColor(true);
        }
    }
    /// <summary>
    /// Does nothing unless a ghost exists. Unity's overloaded == reports a destroyed ghost as null
    /// once the frame ends, so a second cancel after that returns early.
    /// </summary>
    public void CancelBuild()
    {
        if (GhostOfPrebuild != null)
        {
            VisBlockingRings(false);
            BuildPanel.SetActive(false);
            // The ghost is destroyed and the selection reset only while the grid is showing. The
            // panel, the blocking rings and the cliff highlight are hidden in either case.
            if (GridOfPrebuild.gameObject.activeSelf)
            {
                GridOfPrebuild.gameObject.SetActive(false);
                Destroy(GhostOfPrebuild.gameObject);
                // Reads the prefab with the current BldID, so it has to run before BldID is set to
                // -1.
                if (BuildPrefabs[BldID].GetComponent<BLD>().ImSideBuilding) { BuildRot = 0; }
                BuildRotINT = 0;
                BldID = -1;
                BuildNewBtn.gameObject.SetActive(true);
            }
            SetCliffHL(false);
        }
    }
    public void VisibleNewBldBtn(bool setter)
    {
        BuildNewBtn.gameObject.SetActive(setter);
    }
    /// <summary>
    /// Places construction sites at the grid's position with rotation BuildRot, using the indicator
    /// that GhostBuild turned on. The ghost stays up so more copies can be placed, except for
    /// buildings marked IsDostoprim.
    /// </summary>
    public void ConfirmBuildFromGhost()
    {
        // Plays sound slot 1 twice at the origin, once at volume 1 and once at 0.3, with the other
        // arguments the same.
        H_Sound_Music.PlayClipAt(singletone.OtherSound[1], false, Vector3.zero, 1f, 3f, 25f);
        H_Sound_Music.PlayClipAt(singletone.OtherSound[1], false, Vector3.zero, 0.3f, 3f, 25f);
        // Only one of the following branches should assign a site, because GhostBuild turns on the
        // indicators for exclusive BldSizeID values.
        GameObject newPrebuild = null;
        if (PrebuildSize1.activeSelf) { newPrebuild = Instantiate(BuildUnderConstructPrefab[0], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        if (PrebuildSize2.activeSelf) { newPrebuild = Instantiate(BuildUnderConstructPrefab[1], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        if (PrebuildSize4.activeSelf) { newPrebuild = Instantiate(BuildUnderConstructPrefab[2], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        if (PrebuildSize6.activeSelf) { newPrebuild = Instantiate(BuildUnderConstructPrefab[3], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        if (PrebuildSize13.activeSelf) { newPrebuild = Instantiate(BuildUnderConstructPrefab[20], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        if (PrebuildSize18.activeSelf) { newPrebuild = Instantiate(BuildUnderConstructPrefab[21], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        if (PrebuildSize10.activeSelf) { newPrebuild = Instantiate(BuildUnderConstructPrefab[4], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        if (PrebuildSize11.activeSelf) { newPrebuild = Instantiate(BuildUnderConstructPrefab[5], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        if (PrebuildSize12.activeSelf) { newPrebuild = Instantiate(BuildUnderConstructPrefab[12], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        if (PrebuildSize3.activeSelf) { newPrebuild = Instantiate(BuildUnderConstructPrefab[6], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        // Inside the wide-range indicators the site prefab also depends on BldID. For example, 76,
        // 77 and 78 map to slots 7, 8 and 9 under size 100.
        if (PrebuildSize100.activeSelf)
        {
            if (BldID == 76) { newPrebuild = Instantiate(BuildUnderConstructPrefab[7], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
            else if (BldID == 77) { newPrebuild = Instantiate(BuildUnderConstructPrefab[8], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
            else if (BldID == 78) { newPrebuild = Instantiate(BuildUnderConstructPrefab[9], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
            else if (BldID == 260) { newPrebuild = Instantiate(BuildUnderConstructPrefab[27], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); } //LepraHospital
        }
        if (PrebuildSize80.activeSelf)
        {
            if (BldID == 79) { newPrebuild = Instantiate(BuildUnderConstructPrefab[10], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }//Fabrika
            else if (BldID == 154) { newPrebuild = Instantiate(BuildUnderConstructPrefab[14], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }//Antikvariat
        }
        if (PrebuildSize90.activeSelf)
        {
            if (BldID == 219) { newPrebuild = Instantiate(BuildUnderConstructPrefab[22], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }//Mine
        }
        if (PrebuildSize3vert.activeSelf)
        {
            // Vertical buildings use slot 11, except the statue, 259, which has its own slot 26.
            if (BldID == 259) { newPrebuild = Instantiate(BuildUnderConstructPrefab[26], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }//Statue
            else { newPrebuild = Instantiate(BuildUnderConstructPrefab[11], GridOfPrebuild.position, Quaternion.Euler(0, BuildRot, 0)); }
        }
        BLD PrebuildOut = newPrebuild.GetComponent<BLD>();
        // Each confirmation draws a new variant. For example, a ghost showing 18 may produce a
        // site that builds 20, and BldID keeps the drawn value for the next placement.
        if (BldID >= 16 && BldID <= 21) { BldID = Random.Range(16, 22); }
        if (BldID >= 129 && BldID <= 134) { BldID = Random.Range(129, 135); }
        if (BldID >= 193 && BldID <= 198) { BldID = Random.Range(193, 199); }
        PrebuildOut.BuildIt = BldID;
        // The statue turns the cliff highlight back on; CancelBuild turns it off.
        if (BldID == 259) { SetCliffHL(true);  }
        if (!Allow_FreeBuild)
        {
            // Normal mode copies the eight material prices from the finished prefab into the
            // site's Tov_REQ array, indexed by ResType.
            PrebuildOut.Tov_REQ[(int)ResType.Metall] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Metal;
            PrebuildOut.Tov_REQ[(int)ResType.Water] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Water;
            PrebuildOut.Tov_REQ[(int)ResType.Zerno] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Zerno;
            PrebuildOut.Tov_REQ[(int)ResType.PumpCrystall] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Accum;
            PrebuildOut.Tov_REQ[(int)ResType.Engine] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Engine;
            PrebuildOut.Tov_REQ[(int)ResType.ZernoGrapes] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoGrapes;
            PrebuildOut.Tov_REQ[(int)ResType.ZernoSalad] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoSalad;
            PrebuildOut.Tov_REQ[(int)ResType.ZernoFruit] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoFruit;
        }
        else
        {
            // Free-build mode skips the price copy and instead zeroes these nine other ResType
            // slots on the site.
            PrebuildOut.Tov_REQ[(int)ResType.Light] = 0;
            PrebuildOut.Tov_REQ[(int)ResType.Food] = 0;
            PrebuildOut.Tov_REQ[(int)ResType.PowerFood] = 0;
            PrebuildOut.Tov_REQ[(int)ResType.AntiPrion] = 0;
            PrebuildOut.Tov_REQ[(int)ResType.NaftoVosp] = 0;
            PrebuildOut.Tov_REQ[(int)ResType.PerPrizmChange] = 0;
            PrebuildOut.Tov_REQ[(int)ResType.ComboFood] = 0;
            PrebuildOut.Tov_REQ[(int)ResType.ColonyCore] = 0;
            PrebuildOut.Tov_REQ[(int)ResType.Soap] = 0;
        }
        // The ICmoney price is copied in both modes.
        PrebuildOut.Prod_REQ_ICmoney = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ICmoney;
        
        // Building 24 needs a second site 175 units along the grid's right axis, rotated 180
        // degrees more. For example, BuildRot 90 puts the pair at 270. It uses slot 1 and is
        // priced like the main site.
        if (BldID == 24)
        {
            GameObject BridgePair = Instantiate(BuildUnderConstructPrefab[1], GridOfPrebuild.position + GridOfPrebuild.right * 175, Quaternion.Euler(0, BuildRot + 180, 0));
            BLD BridgePair_BLD = BridgePair.GetComponent<BLD>();
            BridgePair_BLD.BuildIt = BldID;
            if (!Allow_FreeBuild)
            {
                BridgePair_BLD.Tov_REQ[(int)ResType.Metall] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Metal;
                BridgePair_BLD.Tov_REQ[(int)ResType.Water] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Water;
                BridgePair_BLD.Tov_REQ[(int)ResType.Zerno] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Zerno;
                BridgePair_BLD.Tov_REQ[(int)ResType.PumpCrystall] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Accum;
                BridgePair_BLD.Tov_REQ[(int)ResType.Engine] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Engine;
                BridgePair_BLD.Tov_REQ[(int)ResType.ZernoGrapes] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoGrapes;
                BridgePair_BLD.Tov_REQ[(int)ResType.ZernoSalad] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoSalad;
                BridgePair_BLD.Tov_REQ[(int)ResType.ZernoFruit] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoFruit;
            }
            BridgePair_BLD.Prod_REQ_ICmoney = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ICmoney;
        }
        // Building 62 gets the same paired site as 24, but from slot 4.
        if (BldID == 62)
        {
            GameObject BridgePair = Instantiate(BuildUnderConstructPrefab[4], GridOfPrebuild.position + GridOfPrebuild.right * 175, Quaternion.Euler(0, BuildRot + 180, 0));
            BLD BridgePair_BLD = BridgePair.GetComponent<BLD>();
            BridgePair_BLD.BuildIt = BldID;
            if (!Allow_FreeBuild)
            {
                BridgePair_BLD.Tov_REQ[(int)ResType.Metall] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Metal;
                BridgePair_BLD.Tov_REQ[(int)ResType.Water] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Water;
                BridgePair_BLD.Tov_REQ[(int)ResType.Zerno] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Zerno;
                BridgePair_BLD.Tov_REQ[(int)ResType.PumpCrystall] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Accum;
                BridgePair_BLD.Tov_REQ[(int)ResType.Engine] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_Engine;
                BridgePair_BLD.Tov_REQ[(int)ResType.ZernoGrapes] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoGrapes;
                BridgePair_BLD.Tov_REQ[(int)ResType.ZernoSalad] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoSalad;
                BridgePair_BLD.Tov_REQ[(int)ResType.ZernoFruit] = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ZernoFruit;
            }
            BridgePair_BLD.Prod_REQ_ICmoney = singletone.BuildPrefabs[BldID].GetComponent<BLD>().BuildPrice_ICmoney;
        }
        // Buildings marked IsDostoprim end placement after one copy. CancelBuild destroys the
        // ghost and sets BldID to -1, so this check has to come last.
        if (singletone.BuildPrefabs[BldID].GetComponent<BLD>().IsDostoprim) { CancelBuild(); }
    }
}
