/*
 * Handles the build-properties and admin panels of USER_UI. These handlers spend a terra's ICmoney
 * to add, replace or upgrade buildings, choose up to three linked terras and label them, open one
 * management window at a time, move money and vehicles between terras, repay credit, reset
 * statistics and cycle building priority. They share state: BuildHere is the selected building,
 * CurrentTerra is the active terra, StatTerraID is set by the TOGGLE_ handlers, TerraFuncLink
 * holds the linked terras and TerraListFunc is the chosen list action. RefillFuncArray must fill
 * TerraFuncLink before the rename, list and TerraFunction handlers read it. SetTerraListFunc must
 * set TerraListFunc before TerraFunction runs.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
//*********************
using UnityEngine.EventSystems;

public partial class USER_UI : MonoBehaviour {
	//////////////////////////////////////////////////////
	public void DomeTOGL(){ if(BuildHere!=null){ if(BuildHere.Prior==0){ BuildHere.Prior=1; BuildHere.transform.GetChild(0).gameObject.SetActive(false); this.Spec_DomeTOGL.transform.GetChild(1).gameObject.SetActive(false);} else { BuildHere.Prior=0; BuildHere.transform.GetChild(0).gameObject.SetActive(true); this.Spec_DomeTOGL.transform.GetChild(1).gameObject.SetActive(true);} } }
	//////////////////////////////////////////////////////
	public void ModularUp(int BtnID){
		// The price comes from the BLD component on the prefab that BtnID picks. If it can't be
		// paid, the player sees the "nomoney" message and nothing changes.
		int price = singletone.BuildPrefabs[BtnID].GetComponent<BLD>().BuildPrice_ICmoney;
		if(price<=BuildHere.MyTerra.ICmoney){ 
			CurrentTerra.ICmoney-=price; 
			TerraCheck=50; 
			// Slot 0 of Stats_RESERVED1 adds up money spent on building. ResetOfficeStats clears
			// it.
			CurrentTerra.Stats_RESERVED1[0]+=price;

			H.Notify_add(false, Vector3.zero, singletone.ICmoneyIcon, 5f, false, "-"+price);

			// The module appears at the pose of child 0 and the current building stays in place.
			// ModularRep differs: it removes the old building.
			Instantiate(singletone.BuildPrefabs[BtnID], BuildHere.transform.GetChild(0).position, BuildHere.transform.GetChild(0).rotation);
			BuildProperties.SetActive(false);
			NeedRefresh=true;
		} else H.Message_Show("nomoney", "ok", null);
	}
	public void ModularRep(int BtnID){
		int price = singletone.BuildPrefabs[BtnID].GetComponent<BLD>().BuildPrice_ICmoney;
		if(price<=BuildHere.MyTerra.ICmoney){ 
			CurrentTerra.ICmoney-=price; 
			TerraCheck=50; 
			CurrentTerra.Stats_RESERVED1[0]+=price;

			H.Notify_add(false, Vector3.zero, singletone.ICmoneyIcon, 5f, false, "-"+price);

			// Position comes from the building root, but rotation comes from child 0. The old
			// object is destroyed right after, so BuildHere points at a destroyed object until the
			// selection changes.
			Instantiate(singletone.BuildPrefabs[BtnID], BuildHere.transform.position, BuildHere.transform.GetChild(0).rotation);
			Destroy(BuildHere.gameObject);
			BuildProperties.SetActive(false);
			NeedRefresh=true;
		} else H.Message_Show("nomoney", "ok", null);
	}
	public void GradeTo(int BtnID){
		// Yaw and Prior are saved first because BuildDestroy removes BuildHere before the
		// replacement is spawned.
		float yRot = BuildHere.transform.rotation.eulerAngles.y;
		int SaveZeroPrior = BuildHere.Prior;
		// Spec_GradeID maps the button index to a prefab index. GradeGardenTo, by contrast, takes
		// the prefab index directly.
		int price = singletone.BuildPrefabs[Spec_GradeID[BtnID]].GetComponent<BLD>().BuildPrice_ICmoney;
		if(price<=BuildHere.MyTerra.ICmoney){ 
			CurrentTerra.ICmoney-=price; 
			TerraCheck=50; 
			CurrentTerra.Stats_RESERVED1[0]+=price;

			H.Notify_add(false, Vector3.zero, singletone.ICmoneyIcon, 5f, false, "-"+price);

			Vector3 BldPos = BuildHere.transform.position;
			int[] SAVETov = new int[20];
			int[] SAVETovVirt = new int[20];
			// Twenty goods slots are carried over, each cut by 2 and floored at 0. For example, 5
			// becomes 3 and 1 becomes 0. Both Tov arrays on BuildHere need at least 20 entries.
			for(int i=0;i<SAVETov.Length;i++){ SAVETov[i]=BuildHere.Tov[i]; SAVETovVirt[i]=BuildHere.TovVIRT[i];
				SAVETov[i]-=2; SAVETovVirt[i]-=2; if(SAVETov[i]<0) SAVETov[i]=0; if(SAVETovVirt[i]<0) SAVETovVirt[i]=0;
			}
			BuildHere.BuildDestroy(false);
			GameObject item = null;
			// Only the yaw is kept, so any pitch or roll of the old building is dropped.
			item = Instantiate(singletone.BuildPrefabs[Spec_GradeID[BtnID]], BldPos, Quaternion.Euler(0,yRot,0));
			for(int i=0;i<SAVETov.Length;i++){ item.GetComponent<BLD>().Tov[i]=SAVETov[i]; item.GetComponent<BLD>().TovVIRT[i]=SAVETovVirt[i]; }
			// Storage visuals are refreshed after the goods arrays are written, so the new
			// building shows the carried stock.
			item.GetComponent<BLD>().RefreshStorageVis();
			item.GetComponent<BLD>().Prior=SaveZeroPrior;
			BuildProperties.SetActive(false);
			NeedRefresh=true;
		} else H.Message_Show("nomoney", "ok", null);
	}

	public void GradeGardenTo(int BldID){
		float yRot = BuildHere.transform.rotation.eulerAngles.y;
		// Garden upgrades cost a fixed 40 and carry over neither goods nor priority.
		int price=40; //цена
		if(price<=BuildHere.MyTerra.ICmoney){ 
			CurrentTerra.ICmoney-=price; 
			TerraCheck=50; 
			CurrentTerra.Stats_RESERVED1[0]+=price;

			H.Notify_add(false, Vector3.zero, singletone.ICmoneyIcon, 5f, false, "-"+price);

			Vector3 BldPos = BuildHere.transform.position; BuildHere.BuildDestroy(false);
			Instantiate(singletone.BuildPrefabs[BldID], BldPos, Quaternion.Euler(0,yRot,0));
			BuildProperties.SetActive(false); 
			NeedRefresh=true;
		} else H.Message_Show("nomoney", "ok", null);
	}

	public void RefillFuncArray(){
		// Search starts from this fixed point. After each pick the point moves to the chosen
		// cliff, so each slot gets the nearest remaining cliff to the one before it.
		Vector3 cliffDist = new Vector3(-400,0,-450);
		TerraFuncLink[0]=null; TerraFuncLink[1]=null; TerraFuncLink[2]=null;
		if(SIMULATION){
			// In simulation only slot 2 is linked, always to AllTERRA[12], and slots 0 and 1 stay
			// null.
			TerraFuncLink[2] = AllTERRA[12];
		} else {
			for(int xx=0; xx<=2; xx++){
				int F_ID=-1;  float near=10000000;
				for(int ff=0;ff<AllTERRA.Length;ff++){
					// NewCliff is indexed in step with AllTERRA. Inactive cliffs and indices 10,
					// 11 and 12 are never candidates.
					if(NewCliff[ff].activeSelf){ if(ff!=10 && ff!=11 && ff!=12){
						float dist = (NewCliff[ff].transform.position - cliffDist).magnitude;
						// Terras already placed in earlier slots are skipped by ID, so the three
						// slots hold different terras.
						if(xx==0 || (xx==1 && TerraFuncLink[0].ID!=AllTERRA[ff].ID) || (xx==2 && TerraFuncLink[0].ID!=AllTERRA[ff].ID && TerraFuncLink[1].ID!=AllTERRA[ff].ID))
						{ if(dist<near){ near=dist; F_ID = ff; }}	
					}}
				}
				// If no candidate is found, the slot stays null and the reference point does not
				// move.
				if(F_ID!= -1){ cliffDist = NewCliff[F_ID].transform.position; }
				if(F_ID!= -1){ TerraFuncLink[xx] = AllTERRA[F_ID]; }
			}
		}
		if(SIMULATION){
			// In simulation the name panels for slots 0, 1, 3 and 4 are hidden, leaving only slot
			// 2 visible.
			TerrasName[0].transform.parent.gameObject.SetActive(false);
			TerrasName[1].transform.parent.gameObject.SetActive(false);
			TerrasName[3].transform.parent.gameObject.SetActive(false);
			TerrasName[4].transform.parent.gameObject.SetActive(false);
			TerraFuncLink[2].ResetBldArrayPhase1();
			TerraFuncLink[2].ResetBldArray();
			// A custom name is used only if it has more than one character. Otherwise the
			// localized "TerraName" text for the terra's ID is shown. StartRenameCliff,
			// RenameCliff and SetTerraListFunc use the same rule.
			if(TerraFuncLink[2].CustomName.Length>1){ TerrasName[2].text = TerraFuncLink[2].CustomName; } 
			else { TerrasName[2].text = H_Localization.GetTextLang("TerraName"+TerraFuncLink[2].ID.ToString()); }
		} else { for(int b=0;b<TerraFuncLink.Length;b++){ TerraFuncLink[b].ResetBldArrayPhase1(); TerraFuncLink[b].ResetBldArray();
			if(TerraFuncLink[b].CustomName.Length>1){ TerrasName[b].text = TerraFuncLink[b].CustomName; } 
			else { TerrasName[b].text = H_Localization.GetTextLang("TerraName"+TerraFuncLink[b].ID.ToString()); }
		    }
		}
	}
	public void StartRenameCliff(int ID){
			TerraCustomName[ID].ActivateInputField();
			// The input field is prefilled only with a name that counts as custom, so a
			// one-character name starts empty.
			if(TerraFuncLink[ID].CustomName.Length>1){ TerraCustomName[ID].text = TerraFuncLink[ID].CustomName; } else { TerraCustomName[ID].text = ""; }
	}
	/// <summary>
	/// The typed text is stored as given, even if short. A label falls back to the localized name
	/// when the text has one character or none.
	/// </summary>
	public void RenameCliff(int ID){ TerraFuncLink[ID].CustomName=TerraCustomName[ID].text;
		if(TerraFuncLink[ID].CustomName.Length>1){ TerrasName[ID].text = TerraFuncLink[ID].CustomName; } 
		else { TerrasName[ID].text = H_Localization.GetTextLang("TerraName"+TerraFuncLink[ID].ID.ToString()); }
	}

	/// <summary>
	/// Each TOGGLE_ handler first closes the other three windows, so at most one of them is open.
	/// </summary>
	public void TOGGLE_MAIN_STORAGE(){ {MAIN_BANK.SetActive(false); MAIN_UNIVER.SetActive(false); MAIN_ADMIN.SetActive(false); }

		// CurrentTerra.ID is used as an index into AllTERRA here, so terra IDs must match their
		// array positions. TerraFunction and the reset methods use this StatTerraID.
		StatTerraID = CurrentTerra.ID;

		if(AllTERRA[StatTerraID].StorageCount==0)
		H.Message_Show("NoStorage", "ok", null);
		else { if(!MAIN_STORAGE.activeSelf) MAIN_STORAGE.SetActive(true); else MAIN_STORAGE.SetActive(false); }
	}
	public void TOGGLE_MAIN_BANK(){{ MAIN_STORAGE.SetActive(false); MAIN_UNIVER.SetActive(false); MAIN_ADMIN.SetActive(false); }

		StatTerraID = CurrentTerra.ID;

		if(AllTERRA[StatTerraID].BankCount==0)
		H.Message_Show("NoBank", "ok", null);
		else { if(!MAIN_BANK.activeSelf) MAIN_BANK.SetActive(true); else MAIN_BANK.SetActive(false); }
	}
	public void TOGGLE_MAIN_ADMIN(){ {MAIN_STORAGE.SetActive(false); MAIN_UNIVER.SetActive(false); MAIN_BANK.SetActive(false); }

		StatTerraID = CurrentTerra.ID;

		// The parliament lock looks at a global count, not this terra's count.
		ADMIN_LockParlam.SetActive(TERRA.ParliamentCentrCountGlobal == 0);

		// A Capitol anywhere allows the admin window even when this terra has no admin building.
		if(AllTERRA[StatTerraID].AdminCount+TERRA.CapitolCntGlobal==0)
		H.Message_Show("NoAdmin", "ok", null);
		else { if(!MAIN_ADMIN.activeSelf) { MAIN_ADMIN.SetActive(true); TerraListFuncWindow.SetActive(false);
			// The NotOrb element is hidden for terras with ID 11 or 12.
			NotOrb.SetActive(AllTERRA[StatTerraID].ID!=11 && AllTERRA[StatTerraID].ID!=12);
			// Ten groups of BuildIDs each get a status flag. Only buildings marked live in
			// AllBldsBOOL are counted, along with how many of them are asleep.
			for(int a=0;a<=9;a++)
			{int count = 0; int onsleep = 0;
				for(int l=0;l<AllTERRA[StatTerraID].AllBlds.Length;l++){ if(AllTERRA[StatTerraID].AllBldsBOOL[l])
				{ 
					if((a==0 && H.In(AllTERRA[StatTerraID].AllBlds[l].BuildID, new int[]{29,93,94,107,212,213,261}))
					|| (a==1 && H.In(AllTERRA[StatTerraID].AllBlds[l].BuildID, new int[]{14,110,22,106}))
					|| (a==2 && H.In(AllTERRA[StatTerraID].AllBlds[l].BuildID, new int[]{11,36,111,44,48}))
					|| (a==3 && H.In(AllTERRA[StatTerraID].AllBlds[l].BuildID, new int[]{13,69,113,145}))
					|| (a==4 && H.In(AllTERRA[StatTerraID].AllBlds[l].BuildID, new int[]{23,112,115}))
					|| (a==5 && H.In(AllTERRA[StatTerraID].AllBlds[l].BuildID, new int[]{1,63,64,65}))
					|| (a==6 && H.In(AllTERRA[StatTerraID].AllBlds[l].BuildID, new int[]{9,66,67,68,148,185}))
					|| (a==7 && H.In(AllTERRA[StatTerraID].AllBlds[l].BuildID, new int[]{3,82,181,182,183}))
					|| (a==8 && H.In(AllTERRA[StatTerraID].AllBlds[l].BuildID, new int[]{28,103,104,105,92,91}))
					|| (a==9 && H.In(AllTERRA[StatTerraID].AllBlds[l].BuildID, new int[]{4,12,30,31,90,150})))
					{ count+=1; if(AllTERRA[StatTerraID].AllBlds[l].Sleep){ onsleep+=1; }}
				}}
				// With zero or one building, the flag is on only if none is asleep. With more, it
				// is on when fewer than half are asleep. For example, with 4 buildings, 1 asleep
				// gives 2<4 (on) and 2 asleep gives 4<4 (off).
				if(count<=1) Admin_OnFlag[a].SetActive(onsleep==0); else Admin_OnFlag[a].SetActive(onsleep*2<count);
			}
		} else MAIN_ADMIN.SetActive(false); }
	}
	public void TOGGLE_MAIN_UNIVER(){{ MAIN_STORAGE.SetActive(false); MAIN_BANK.SetActive(false); MAIN_ADMIN.SetActive(false); }

		StatTerraID = CurrentTerra.ID;

		// Unlike the other windows, this check uses a global count of built universities.
		if(TERRA.UniverCountBuilded<=0)
		H.Message_Show("NoUniver", "ok", null);
		else { if(!MAIN_UNIVER.activeSelf) MAIN_UNIVER.SetActive(true); else MAIN_UNIVER.SetActive(false); }
		// The description label is updated even when the window did not open. Research 60 to 63
		// also show the GlobUniver bonus, recalculated first and formatted with two decimals.
		if(H.In(UniverResearch, new int[]{60, 61, 62, 63})){ GlobUniverRecalc(); UniverDescribeCurrent.text = H_Localization.GetTextLang("Univ"+UniverResearch.ToString())+" (+"+GlobUniver.ToString("0.00")+"%)"; } 
		else UniverDescribeCurrent.text = H_Localization.GetTextLang("Univ"+UniverResearch.ToString());
	}

	/// <summary>
	/// Does nothing in simulation.
	/// </summary>
	public void SetTerraListFunc(int f){ if(!SIMULATION){
		// Clicking the action that is already showing closes the window. A different action keeps
		// it open and switches the list, because TerraListFunc is compared before it is
		// overwritten.
		if(!TerraListFuncWindow.activeSelf) TerraListFuncWindow.SetActive(true);
		else { if(TerraListFunc==f) TerraListFuncWindow.SetActive(false); }
		for(int i=0;i<=4;i++){ if(TerraFuncLink[i].CustomName.Length>1){ TerraNamesAdminList[i].text = TerraFuncLink[i].CustomName; } 
			else { TerraNamesAdminList[i].text = H_Localization.GetTextLang("TerraName"+TerraFuncLink[i].ID.ToString()); }
		}
		// Action codes: 0 lends money, 1 to 3 send the three drone kinds, 4 sends a zeppelin and 5
		// sends social transport. The "SendDronesTo0" title belongs to code 5.
		TerraListFunc=f;
		if(f==0) TerraListFuncTitle.text = H_Localization.GetTextLang("Give1000to");
		if(f==5) TerraListFuncTitle.text = H_Localization.GetTextLang("SendDronesTo0");
		if(f==1) TerraListFuncTitle.text = H_Localization.GetTextLang("SendDronesTo1");
		if(f==2) TerraListFuncTitle.text = H_Localization.GetTextLang("SendDronesTo2");
		if(f==3) TerraListFuncTitle.text = H_Localization.GetTextLang("SendDronesTo3");
		if(f==4) TerraListFuncTitle.text = H_Localization.GetTextLang("SendZeppTo");
	}}

	public void TerraFunction(int ToGive){
		// The loan is a fixed 2500 from the terra in StatTerraID to the chosen linked terra. It is
		// refused if the target already owes a different terra. Repeat loans from the same lender
		// add to Credit.
		if(TerraListFunc == 0){ if(AllTERRA[StatTerraID].ICmoney>=2500){ 
			if(TerraFuncLink[ToGive].CreditorTerra!=-1 && TerraFuncLink[ToGive].CreditorTerra!=AllTERRA[StatTerraID].ID){ H.Message_Show("CredByOther", "ok", null); } else {
			AllTERRA[StatTerraID].ICmoney-=2500; TerraFuncLink[ToGive].CreditorTerra=AllTERRA[StatTerraID].ID;
			TerraFuncLink[ToGive].Credit+=2500; TerraFuncLink[ToGive].ICmoney+=2500;
			// Slots 7 and 8 of Stats_RESERVED1 record money lent and money borrowed.
			AllTERRA[StatTerraID].Stats_RESERVED1[7]+=2500; TerraFuncLink[ToGive].Stats_RESERVED1[8]+=2500; 
			TerraCheck=50; }
		} else H.Message_Show("nomoney", "ok", null); }
		// Vehicle transfers are paid by the receiving terra: 200 here, then 300, 400, 500 and 100
		// for the other actions. The sending terra receives the fee.
		if(TerraListFunc == 1){ if(TerraFuncLink[ToGive].ICmoney>=200){ TECH[] allTECH = FindObjectsOfType(typeof(TECH)) as TECH[];
			// A simple drone whose terra has one or fewer drones is never moved. The limit
			// indicator lights for whichever of slots 0 to 2 is the sending terra, and the scan
			// continues.
			for(int a=0;a<allTECH.Length;a++){ if(allTECH[a].Capacity==1){ if(allTECH[a].MyTerra.DronesCnt<=1){ if(AllTERRA[StatTerraID].ID==TerraFuncLink[0].ID){ AdminFade[0]=1.1f; Spec_AdminLimitGained[0].gameObject.SetActive(true); } if(AllTERRA[StatTerraID].ID==TerraFuncLink[1].ID){ AdminFade[1]=1.1f; Spec_AdminLimitGained[1].gameObject.SetActive(true); } if(AllTERRA[StatTerraID].ID==TerraFuncLink[2].ID){ AdminFade[2]=1.1f; Spec_AdminLimitGained[2].gameObject.SetActive(true); } }
			else { if(allTECH[a].MyTerra == AllTERRA[StatTerraID]){ if(TerraFuncLink[ToGive].DronesCnt < TerraFuncLink[ToGive].LimDroneSimpl){
				// The sender's count, the receiver's count and MyTerra are all changed together,
				// so the per-terra counts stay in line with vehicle ownership.
				allTECH[a].MyTerra.DronesCnt -= 1; TerraFuncLink[ToGive].DronesCnt+=1; allTECH[a].MyTerra=TerraFuncLink[ToGive];
				AllTERRA[StatTerraID].ICmoney+=200;
				TerraFuncLink[ToGive].ICmoney-=200; singletone.DecCredit[ToGive].CallMe("-200"); 
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[0].ID) singletone.IncCredit[0].CallMe("+200");
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[1].ID) singletone.IncCredit[1].CallMe("+200");
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[2].ID) singletone.IncCredit[2].CallMe("+200");
				// The break limits each call to one vehicle. When the receiver is at its limit,
				// its indicator is shown and the loop also stops.
				break;
			} else { AdminFade[ToGive]=1.1f; Spec_AdminLimitGained[ToGive].gameObject.SetActive(true); break; }
		}}}}}else H.Message_Show("nomoney", "ok", null); }
		if(TerraListFunc == 2){ if(TerraFuncLink[ToGive].ICmoney>=300){ TECH[] allTECH = FindObjectsOfType(typeof(TECH)) as TECH[];
			// Agrarian drones (Capacity 2) are sent without the one-drone minimum check.
			for(int a=0;a<allTECH.Length;a++){ if(allTECH[a].Capacity==2) { if(allTECH[a].MyTerra == AllTERRA[StatTerraID]){ if(TerraFuncLink[ToGive].AgrarCnt < TerraFuncLink[ToGive].LimDroneAgrar){
				allTECH[a].MyTerra.AgrarCnt-=1; TerraFuncLink[ToGive].AgrarCnt+=1; allTECH[a].MyTerra=TerraFuncLink[ToGive];
				AllTERRA[StatTerraID].ICmoney+=300;
				TerraFuncLink[ToGive].ICmoney-=300; singletone.DecCredit[ToGive].CallMe("-300"); 
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[0].ID) singletone.IncCredit[0].CallMe("+300");
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[1].ID) singletone.IncCredit[1].CallMe("+300");
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[2].ID) singletone.IncCredit[2].CallMe("+300");
				break;	
			} else { AdminFade[ToGive]=1.1f; Spec_AdminLimitGained[ToGive].gameObject.SetActive(true); break; }
		}}}}else H.Message_Show("nomoney", "ok", null); }
		if(TerraListFunc == 3){ if(TerraFuncLink[ToGive].ICmoney>=400){ TECH[] allTECH = FindObjectsOfType(typeof(TECH)) as TECH[];
			// Capacity 5 vehicles count as big cargo and are limited by LimDroneGruz.
			for(int a=0;a<allTECH.Length;a++){ if(allTECH[a].Capacity==5) { if(allTECH[a].MyTerra == AllTERRA[StatTerraID]){ if(TerraFuncLink[ToGive].BigCargoCnt < TerraFuncLink[ToGive].LimDroneGruz){
				allTECH[a].MyTerra.BigCargoCnt-=1; TerraFuncLink[ToGive].BigCargoCnt+=1; allTECH[a].MyTerra=TerraFuncLink[ToGive];
				AllTERRA[StatTerraID].ICmoney+=400;
				TerraFuncLink[ToGive].ICmoney-=400; singletone.DecCredit[ToGive].CallMe("-400"); 
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[0].ID) singletone.IncCredit[0].CallMe("+400");
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[1].ID) singletone.IncCredit[1].CallMe("+400");
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[2].ID) singletone.IncCredit[2].CallMe("+400");
				break;
			} else { AdminFade[ToGive]=1.1f; Spec_AdminLimitGained[ToGive].gameObject.SetActive(true); break; }
		}}}}else H.Message_Show("nomoney", "ok", null); }
		if(TerraListFunc == 4){ if(TerraFuncLink[ToGive].ICmoney>=500){  TRANSP_ZEP[] allTECH = FindObjectsOfType(typeof(TRANSP_ZEP)) as TRANSP_ZEP[];
			for(int a=0;a<allTECH.Length;a++){  if(allTECH[a].MyTerra == AllTERRA[StatTerraID]){ if(TerraFuncLink[ToGive].ZeppelinTransport < TerraFuncLink[ToGive].LimZappel){
				allTECH[a].MyTerra.ZeppelinTransport-=1; TerraFuncLink[ToGive].ZeppelinTransport+=1; allTECH[a].MyTerra=TerraFuncLink[ToGive];
				// A moved zeppelin also has its AtHome flag inverted.
				allTECH[a].AtHome=!allTECH[a].AtHome;
				AllTERRA[StatTerraID].ICmoney+=500;
				TerraFuncLink[ToGive].ICmoney-=500; singletone.DecCredit[ToGive].CallMe("-500"); 
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[0].ID) singletone.IncCredit[0].CallMe("+500");
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[1].ID) singletone.IncCredit[1].CallMe("+500");
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[2].ID) singletone.IncCredit[2].CallMe("+500");
				break;
			} else { AdminFade[ToGive]=1.1f; Spec_AdminLimitGained[ToGive].gameObject.SetActive(true); break; }
		}}}else H.Message_Show("nomoney", "ok", null); }
		 if(TerraListFunc == 5){ if(TerraFuncLink[ToGive].ICmoney>=100){ TRANSP_SOC[] allTECH = FindObjectsOfType(typeof(TRANSP_SOC)) as TRANSP_SOC[];
			// The social transport limit is PopulationCount/25+1, using integer division. For
			// example, a population of 60 gives 2+1=3. Two transports plus an addon of 0.6, which
			// rounds to 1, already reach 3, so nothing is moved.
			for(int a=0;a<allTECH.Length;a++){ if(allTECH[a].MyTerra == AllTERRA[StatTerraID]){ if((TerraFuncLink[ToGive].SocialTransport + Mathf.RoundToInt(TerraFuncLink[ToGive].SocialTransportAddon)) < (TerraFuncLink[ToGive].PopulationCount/25+1)){
				allTECH[a].MyTerra.SocialTransport-=1; TerraFuncLink[ToGive].SocialTransport+=1; allTECH[a].MyTerra=TerraFuncLink[ToGive];
				AllTERRA[StatTerraID].ICmoney+=100;
				TerraFuncLink[ToGive].ICmoney-=100; singletone.DecCredit[ToGive].CallMe("-100"); 
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[0].ID) singletone.IncCredit[0].CallMe("+100");
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[1].ID) singletone.IncCredit[1].CallMe("+100");
				if(AllTERRA[StatTerraID].ID==TerraFuncLink[2].ID) singletone.IncCredit[2].CallMe("+100");
				break;
			} else { AdminFade[ToGive]=1.1f; Spec_AdminLimitGained[ToGive].gameObject.SetActive(true); break; }
		}}}else H.Message_Show("nomoney", "ok", null); }
	}

	public void CreditBack(){ 
		// Repayment goes in 2500 steps while both balance and debt are at least 2500. A smaller
		// remainder is paid in one go. For example, a debt of 3000 takes two calls: 2500, then
		// 500.
		if(CurrentTerra.ICmoney>=2500&&CurrentTerra.Credit>=2500){ CurrentTerra.ICmoney-=2500; CurrentTerra.Credit-=2500; 
		// CreditorTerra holds the lender's ID and is used as an index into AllTERRA. Slots 17 and
		// 18 record repayments made and received.
		AllTERRA[CurrentTerra.CreditorTerra].ICmoney+=2500; CurrentTerra.Stats_RESERVED1[17]+=2500; AllTERRA[CurrentTerra.CreditorTerra].Stats_RESERVED1[18]+=2500; }
		else if(CurrentTerra.Credit<2500 && CurrentTerra.ICmoney>= CurrentTerra.Credit && CurrentTerra.CreditorTerra>= 0){ 
		CurrentTerra.ICmoney-=CurrentTerra.Credit; AllTERRA[CurrentTerra.CreditorTerra].ICmoney+=CurrentTerra.Credit; 
		CurrentTerra.Stats_RESERVED1[17]+=CurrentTerra.Credit; AllTERRA[CurrentTerra.CreditorTerra].Stats_RESERVED1[18]+=CurrentTerra.Credit; 
		CurrentTerra.Credit=0; }
		// Once the debt reaches zero the lender link is cleared to -1, which lets another terra
		// lend.
		if(CurrentTerra.Credit==0) CurrentTerra.CreditorTerra = -1;
		TerraCheck=50;
	}

	public void SetHighlightStats(int _set){ HighlightStats = _set; }


	/// <summary>
	/// Slot 20 is set to 1 and is outside the cleared range 0 to 18. Slot 19, which
	/// ResetStorageStats sets, is left alone.
	/// </summary>
	public void ResetOfficeStats(){ AllTERRA[StatTerraID].Stats_RESERVED1[20] = 1; for(int i=0;i<=18;i++) AllTERRA[StatTerraID].Stats_RESERVED1[i]=0;
		AllTERRA[StatTerraID].Stats_RESERVED1[25]=0;
		AllTERRA[StatTerraID].Stats_RESERVED1[26]=0;
		AllTERRA[StatTerraID].Stats_RESERVED1[27]=0;
		AllTERRA[StatTerraID].Stats_RESERVED1[30]=0;
		AllTERRA[StatTerraID].Stats_RESERVED1[31]=0;
	}

	public void ResetStorageStats(){ AllTERRA[StatTerraID].Stats_RESERVED1[19] = 1;
		// The loop length comes from CurrentTerra while the arrays cleared belong to StatTerraID.
		// Stats_Reserved3 is bounds-checked because it can be shorter.
		for(int i=0;i<CurrentTerra.Stats_TovProduced.Length;i++){ 
			AllTERRA[StatTerraID].Stats_TovProduced[i]=0;
			AllTERRA[StatTerraID].Stats_TovBuys[i]=0;
			AllTERRA[StatTerraID].Stats_TovConsumeProd[i]=0;
			AllTERRA[StatTerraID].Stats_TovConsumeHumans[i]=0;
			AllTERRA[StatTerraID].Stats_TovSales[i]=0;
			AllTERRA[StatTerraID].Stats_TovOnBuilding[i]=0;
			if(i<AllTERRA[StatTerraID].Stats_Reserved3.Length) AllTERRA[StatTerraID].Stats_Reserved3[i]=0;
		}
	}

	public void BridgeClearByGrade(TERRA t){
		// Completed research 44 resets both bridges' trade settings for goods slot 1, and research
		// 45 does the same for slot 5. SellMore is set to 77777 and the other three fields to 0.
		if(UnivDone[44]==true){
			t.Bridge1_SellMore[1] = 77777;
			t.Bridge1_BuyLess[1] = 0; t.Bridge1_OnceBuy[1] = 0; t.Bridge1_OnceSell[1] = 0;
			t.Bridge2_SellMore[1] = 77777; 
			t.Bridge2_BuyLess[1] = 0; t.Bridge2_OnceBuy[1] = 0; t.Bridge2_OnceSell[1]=0;
		} if(UnivDone[45]==true){
			t.Bridge1_SellMore[5] = 77777;
			t.Bridge1_BuyLess[5] = 0; t.Bridge1_OnceBuy[5] = 0; t.Bridge1_OnceSell[5] = 0;
			t.Bridge2_SellMore[5] = 77777; 
			t.Bridge2_BuyLess[5] = 0; t.Bridge2_OnceBuy[5] = 0; t.Bridge2_OnceSell[5]=0;
		}
	}

	public void ResetPriorBtnAct(){
		bool bInDelivParts = false;
		// Every live building of CurrentTerra drops to priority 0. Delivery tables are rebuilt
		// once afterwards, not once per building.
		for(int i=0; i<CurrentTerra.AllBlds.Length; i++) if(CurrentTerra.AllBldsBOOL[i]){ CurrentTerra.AllBlds[i].Prior=0;
			if(CurrentTerra.AllBlds[i].ImDownBuilding) bInDelivParts = true;
		}
		// If any reset building has ImDownBuilding set, the linked terras' tables are rebuilt as
		// well. In simulation that is only slot 2.
		if(bInDelivParts) { if(!SIMULATION){ TerraFuncLink[0].FormateTable(false); TerraFuncLink[1].FormateTable(false); } TerraFuncLink[2].FormateTable(false); }
		CurrentTerra.FormateTable(false);
	}
		
	public void PriorBtnAct(){
		// Priority cycles 0→3→2→1→0. Any value outside 0 to 3 is left unchanged.
		if(BuildHere.Prior==0) BuildHere.Prior=3;
		else if(BuildHere.Prior==3) BuildHere.Prior=2;
		else if(BuildHere.Prior==2) BuildHere.Prior=1;
		else if(BuildHere.Prior==1) BuildHere.Prior=0;
		PriorSetVal();
		// Only delivery buildings trigger a rebuild. ImDownBuilding ones rebuild the linked
		// terras' tables instead of their own terra's.
		if(BuildHere.TakePartInDelivery) { 
			if(BuildHere.ImDownBuilding){ 
				if(!SIMULATION){
				TerraFuncLink[0].FormateTable(false); TerraFuncLink[1].FormateTable(false);
				}
				TerraFuncLink[2].FormateTable(false); 
			}
			else BuildHere.MyTerra.FormateTable(false);
		}
	}
	public void PriorSetVal(){
		     // Higher Prior values show fewer numerals: 3 shows "I" and 1 shows "III". Values
		     // outside 0 to 3 leave the label unchanged.
		     if(BuildHere.Prior==0){ PriorVal.text="-"; }
		else if(BuildHere.Prior==1){ PriorVal.text="III"; }
		else if(BuildHere.Prior==2){ PriorVal.text="II"; }
		else if(BuildHere.Prior==3){ PriorVal.text="I"; }
	}

}
