/*
 * Runs the task chain: static counters hold live progress, TASKS holds each task's targets, and up
 * to three goal lines show progress, ending in a reward or a fine. Update copies counters from
 * TERRA globals about once a second and calls RefreshTaskWindow. That method pairs
 * OutValueThatMeetsAs (target) with TrackValueThatMeetsAs (progress) for the n-th non-zero goal
 * field, so both must walk the fields in the same order. Ids below 24 run in sequence; later ids
 * come from GetFromPool, filtered in GetRevard and SystemSkip. ActivateQwest must run before
 * RefreshTaskWindow for a new task so its counters start from zero.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;


/// <summary>
/// Awake stores the instance in singletone, and static methods such as ActivateQwest reach the
/// Prognoz object through it. Task state is static, while UI references are Inspector fields on the
/// instance.
/// </summary>
public class Campain : MonoBehaviour {
    public static Campain singletone;
    /// <summary>
    /// Index of the tutorial block last shown; it is -1 until SetTutor runs. SetTutorOther moves
    /// relative to it, so calling that first with +1 lands on block 0.
    /// </summary>
    private int LastTutorID = -1;

    /// <summary>
    /// Live progress counters, one per goal kind, each sharing its name with the Task field that
    /// holds the target. TrackValueThatMeetsAs returns them, and ActivateQwest zeroes most of them
    /// when a task starts. Every Build counter except BuildStorageCnt is overwritten from TERRA
    /// totals in Update's per-second tick, so for those the zeroing lasts only until the next tick.
    /// </summary>
    public static int BuildStorageCnt;
    public static int BuildAccumCnt;
    public static int BuildMateriaCnt;
    public static int BuildTownSquareCnt;
    public static int BuildAnyJusticeCnt;
    public static int BuildAnyMedicCnt;
    public static int BuildSaladCnt;
    public static int Build3DprintCnt;
    public static int BuildAnyFieldCnt;
    public static int BuildAirportCnt;
    public static int BuildWaterCnt;
    public static int BuildTradePortalCnt;
    public static int BuildUniverCnt;
    public static int BuildFirePost;
    public static int BuildOfficeCnt;
    public static int BuildBridge;
    public static int BuildReciver;
    public static int BuildPeopelPlace;

    /// <summary>
    /// Only zeroed in this class; any progress on these is written outside it.
    /// </summary>
    public static int DisableAeroport;
    public static int EnableAeroport;

    /// <summary>
    /// GainPopulation, GainPopulationBoth, GainEstetic, GainAnyPrestigeLevel and GainEnergyPercent
    /// are recomputed from current state in Update's per-second tick rather than accumulated.
    /// GainGeorozvidka is set there too, but only in two cases.
    /// </summary>
    public static int GainPopulation;
    public static int GainPopulationBoth;
    /// <summary>
    /// Scratch population total over TerraFuncLink entries 0, 1, 2 and 4 (only entry 2 in
    /// ActivateQwest under SIMULATION). ActivateQwest, OutValueThatMeetsAs, RefreshTaskWindow and
    /// Update each recompute it before use, so it holds whichever sum ran last.
    /// </summary>
    public static int SummarPopulation;
    public static int GainEstetic;
    public static int GainAnyPrestigeLevel;
    public static int GainEnergyPercent;
    public static int GainGeorozvidka;


    /// <summary>
    /// Zeroed by ActivateQwest and otherwise not written in this class. TrackValueThatMeetsAs does
    /// not read ProduceDronesCnt; the drone goal is measured from the current terra's DronesCnt
    /// instead.
    /// </summary>
    public static int ProduceWaterCnt;
    public static int ProduceFoodCnt;
    public static int ProduceMateriaCnt;
    public static int ProduceEnginesCnt;
    public static int ProduceGatgetCnt;
    public static int ProduceMeblliCnt;
    public static int ProduceAccumCnt;
    public static int ProduceDronesCnt;
    public static int ProduceAsRecycle;

    /// <summary>
    /// Coin goals: OutValueThatMeetsAs multiplies their targets by the population factor Adaption
    /// (train coins only outside SIMULATION). The counters themselves are only zeroed here.
    /// </summary>
    public static int GainOfficeCOINS;
    public static int GainTrainCOINS;
    public static int GainTurismCOINS;
    public static int GainPortalCOINS;


    /// <summary>
    /// Sale goals: their targets scale with Adaption like the coin goals. While one is active,
    /// Update trims the matching good in the orbital core store when it nears capacity.
    /// </summary>
    public static int SalePortalENGINE;
    public static int SalePortalGADGET;
    public static int SalePortalACCUM;
    public static int SalePortalFOOD;
    public static int SalePortalWATER;
    public static int SalePortalURAN;
    /// <summary>
    /// Population factor for adapted targets: total population divided by 55 and clamped to 1..30,
    /// set by ActivateQwest. The value -1 makes OutValueThatMeetsAs recompute it.
    /// </summary>
    public static int QuestAdaptSaver;
    public static int SalePortalMATTER;
    public static int SalePortalSALAD;
    public static int SalePortalAPPLE;
    public static int SalePortalGRAPE;

    /// <summary>
    /// ClearWeatherVals sets these to -1, and so does ActivateQwest for RESERVED_32 onward unless
    /// it keeps data. Nothing else in this class reads them.
    /// </summary>
    public static int RESERVED_8;
    public static int RESERVED_9;
    public static int RESERVED_10;
    public static int RESERVED_11;
    public static int RESERVED_12;
    public static int RESERVED_13;
    public static int RESERVED_14;
    public static int RESERVED_15;
    public static int RESERVED_16;
    public static int RESERVED_17;
    public static int RESERVED_18;
    public static int RESERVED_19;
    public static int RESERVED_20;
    public static int RESERVED_21;
    public static int RESERVED_22;
    public static int RESERVED_23;
    public static int RESERVED_24;
    public static int RESERVED_25;
    public static int RESERVED_26;
    public static int RESERVED_27;
    public static int RESERVED_28;
    public static int RESERVED_29;
    public static int RESERVED_30;

    /// <summary>
    /// Seconds spent on the current task. Update adds one per tick, and ActivateQwest and
    /// ClearWeatherVals zero it. It is the progress value for a TimeToDone goal, which is shown as
    /// a countdown.
    /// </summary>
    public static int TimeToDone;

    public static int RESERVED_32;
    public static int RESERVED_33;
    public static int RESERVED_34;
    public static int RESERVED_35;
    public static int RESERVED_36;
    public static int RESERVED_37;
    public static int RESERVED_38;
    public static int RESERVED_39;

    /// <summary>
    /// Picks the next random task id. Orbital requests get a uniform id. Otherwise ids are dealt
    /// from EvntPool without replacement, and the pool is refilled once no entry is positive. As
    /// long as only this method changes the pool, each refill value comes out once per cycle of ten
    /// draws.
    /// </summary>
    public int GetFromPool(bool OrbitalOrder = false) {

        if (OrbitalOrder) {
            Debug.Log("orb call");
            // Random.Range with ints excludes the upper bound, so this yields 35 to 40.
            return UnityEngine.Random.Range(35, 41);
        }
        Debug.Log("not orb call");
        // Only slots 0..9 of the 14-slot pool are used. The pool counts as exhausted when none of
        // them is positive.
        bool CheckFillEVENTS = true;
        for (int i = 0; i <= 9; i++) {
            if (EvntPool[i] > 0) {
                CheckFillEVENTS = false;
                break;
            }
        }

        if (CheckFillEVENTS)
            for (int i = 0; i <= 9; i++) {
                // Refill gives slot i the id i + 24, so the pool holds 24..33.
                EvntPool[i] = i + 24;
            }
        int OUT = 0;
        // Up to ten tries; try i picks a slot from i..9, so later slots stay reachable longer.
        // Trace: if only slot 2 still holds an id, tries 0, 1 and 2 can hit it (ranges 0..9, 1..9,
        // 2..9), tries 3 onward cannot, and the scan below picks it up.
        for (int i = 0; i <= 9; i++) {
            int RandomNum = UnityEngine.Random.Range(i, 10);
            if (EvntPool[RandomNum] != 0) {
                OUT = EvntPool[RandomNum];
                // Zeroing the slot removes this id from the pool until the next refill.
                EvntPool[RandomNum] = 0;
                break;
            }
        }
        // Fallback when every random try hit an empty slot: take the first non-empty slot in
        // order. The refill above leaves at least one non-zero slot, so this path does not return
        // 0.
        if (OUT == 0)
            for (int i = 0; i <= 9; i++) {
                if (EvntPool[i] != 0) {
                    OUT = EvntPool[i];
                    EvntPool[i] = 0;
                    break;
                }
            }
        return OUT;
    }

    /// <summary>
    /// Deal pool for random task ids; GetFromPool never touches slots 10..13. Static, so it
    /// persists across tasks.
    /// </summary>
    public static int[] EvntPool = new int[14];
    /// <summary>
    /// Days waited toward the current task's WAIT_DAYS. Update compares it to gate the taskbar and
    /// uses it for the calm-timer fill. This class only resets it to 0.
    /// </summary>
    public static int WAIT_DAYS_PROGNOUSE = 0;
    /// <summary>
    /// Elapsed count for an override-days goal; -1 means none is running. While it is negative,
    /// WAIT_DAY_START tasks wait for the day and hour gate in Update. It is also the progress value
    /// TrackValueThatMeetsAs returns for that goal.
    /// </summary>
    public static int SPEC_OWERRIDE_DAYS = -1;

    /// <summary>
    /// Resets RESERVED_8..30 and 32..39 to -1, along with the wait-day state, the override-day
    /// state and TimeToDone. The task progress counters are left as they are.
    /// </summary>
    public static void ClearWeatherVals() {
        RESERVED_8 = -1;
        RESERVED_9 = -1;
        RESERVED_10 = -1;
        RESERVED_11 = -1;
        RESERVED_12 = -1;
        RESERVED_13 = -1;
        RESERVED_14 = -1;
        RESERVED_15 = -1;
        RESERVED_16 = -1;
        RESERVED_17 = -1;
        RESERVED_18 = -1;
        RESERVED_19 = -1;
        RESERVED_20 = -1;
        RESERVED_21 = -1;
        RESERVED_22 = -1;
        RESERVED_23 = -1;
        RESERVED_24 = -1;
        RESERVED_25 = -1;
        RESERVED_26 = -1;
        RESERVED_27 = -1;
        RESERVED_28 = -1;
        RESERVED_29 = -1;
        RESERVED_30 = -1;
        TimeToDone = 0;
        WAIT_DAYS_PROGNOUSE = 0;
        SPEC_OWERRIDE_DAYS = -1;
        RESERVED_32 = -1;
        RESERVED_33 = -1;
        RESERVED_34 = -1;
        RESERVED_35 = -1;
        RESERVED_36 = -1;
        RESERVED_37 = -1;
        RESERVED_38 = -1;
        RESERVED_39 = -1;
    }

    /// <summary>
    /// Starts a task: restarts the one-second tick, zeroes the progress counters and computes
    /// QuestAdaptSaver from current population. Unless KeepSomeData is true, it also hides the
    /// prognosis panel and clears the waiting state. GetRevard and SystemSkip call it with the
    /// default false.
    /// </summary>
    public static void ActivateQwest(bool KeepSomeData = false) {
        // Restarting the tick gives TimeToDone a full second before its first increment.
        AutorefreshTimer = 0;

        Debug.Log("ActivateQuest");
        BuildStorageCnt = 0;
        BuildAccumCnt = 0;
        BuildMateriaCnt = 0;
        Build3DprintCnt = 0;

        BuildTownSquareCnt = 0;
        BuildAnyJusticeCnt = 0;
        BuildAnyMedicCnt = 0;
        BuildSaladCnt = 0;
        BuildAnyFieldCnt = 0;
        BuildAirportCnt = 0;
        BuildWaterCnt = 0;
        BuildTradePortalCnt = 0;
        BuildUniverCnt = 0;
        BuildFirePost = 0;
        BuildOfficeCnt = 0;
        BuildBridge = 0;
        DisableAeroport = 0;
        EnableAeroport = 0;
        GainPopulation = 0;
        GainPopulationBoth = 0;
        GainEstetic = 0;
        GainAnyPrestigeLevel = 0;
        GainEnergyPercent = 0;
        GainGeorozvidka = 0;
        ProduceWaterCnt = 0;
        ProduceFoodCnt = 0;
        ProduceMateriaCnt = 0;
        ProduceEnginesCnt = 0;
        ProduceGatgetCnt = 0;
        ProduceMeblliCnt = 0;
        ProduceAccumCnt = 0;
        ProduceDronesCnt = 0;
        ProduceAsRecycle = 0;
        GainOfficeCOINS = 0;
        GainTrainCOINS = 0;
        GainTurismCOINS = 0;
        GainPortalCOINS = 0;
        SalePortalENGINE = 0;
        SalePortalGADGET = 0;
        SalePortalACCUM = 0;
        SalePortalFOOD = 0;
        SalePortalWATER = 0;
        SalePortalURAN = 0;
        SalePortalMATTER = 0;
        SalePortalSALAD = 0;
        SalePortalAPPLE = 0;
        SalePortalGRAPE = 0;
        TimeToDone = 0;

        SummarPopulation = 0;
        // In SIMULATION only TerraFuncLink[2] counts. Otherwise entries 0, 1, 2 and 4 are summed
        // with no null check, so those entries must be set whenever this runs outside SIMULATION.
        if (USER_UI.SIMULATION)
            SummarPopulation += USER_UI.singletone.TerraFuncLink[2].PopulationCount;
        else
            for (int i = 0; i < 5; i++) {
                if (i != 3)
                    if (USER_UI.singletone.TerraFuncLink[i].PopulationCount != 0)
                        SummarPopulation += USER_UI.singletone.TerraFuncLink[i].PopulationCount;
            }

        // Integer division, then clamp: 600 people give 10; 30 give 0, which is raised to 1; 2000
        // give 36, which is cut to 30.
        QuestAdaptSaver = ((SummarPopulation) / 55);
        if (QuestAdaptSaver < 1) QuestAdaptSaver = 1;
        if (QuestAdaptSaver > 30) QuestAdaptSaver = 30;

        // Passing true keeps the waited days, override days and RESERVED_32..39, and leaves
        // Prognoz as it is.
        if (!KeepSomeData) {

            singletone.Prognoz.SetActive(false);
            WAIT_DAYS_PROGNOUSE = 0;
            SPEC_OWERRIDE_DAYS = -1;
            RESERVED_32 = -1;
            RESERVED_33 = -1;
            RESERVED_34 = -1;
            RESERVED_35 = -1;
            RESERVED_36 = -1;
            RESERVED_37 = -1;
            RESERVED_38 = -1;
            RESERVED_39 = -1;
        }

    }

    /// <summary>
    /// Shows the tutorial block for CurrentTaskID when it is 0..38. TutorsBlocks must have an entry
    /// at that index, or the access below throws.
    /// </summary>
    public void SetTutor() {
        if (CurrentTaskID >= 0 && CurrentTaskID <= 38) {
            TutBack.SetActive(CurrentTaskID >= 1);
            // Next is shown while CurrentTaskID <= TutorsBlocks.Length - 1, which holds for any
            // index the block access below can reach.
            TutNext.SetActive(CurrentTaskID <= TutorsBlocks.Length - 1);
            LastTutorID = CurrentTaskID;
            int TutorIDv = CurrentTaskID;
            // Text keys stop at Tutor24: ids 25..38 all show that text while still selecting their
            // own block.
            if (TutorIDv > 24) TutorIDv = 24;

            TutorText.text = H_Localization.GetTextLang("Tutor" + TutorIDv.ToString());
            // Hide every block first so that exactly one stays active.
            for (int i = 0; i < TutorsBlocks.Length; i++) {
                TutorsBlocks[i].SetActive(false);
            }
            TutorsBlocks[CurrentTaskID].SetActive(true);
            TutorAddon3_5.SetActive(CurrentTaskID == 3 || CurrentTaskID == 5);
        }
    }

    /// <summary>
    /// Steps through tutorial blocks by changeOn relative to LastTutorID, clamped to the array
    /// range, and redraws as SetTutor does. Example with 25 blocks: at 24, +1 gives 25, which is
    /// clamped to 24, and Next hides because 24 &lt; 24 is false.
    /// </summary>
    public void SetTutorOther(int changeOn) {
        LastTutorID += changeOn;

        if (LastTutorID <= 0) LastTutorID = 0;
        if (LastTutorID >= TutorsBlocks.Length - 1) LastTutorID = TutorsBlocks.Length - 1;

        TutBack.SetActive(LastTutorID >= 1);
        TutNext.SetActive(LastTutorID < TutorsBlocks.Length - 1);
        // After the clamps LastTutorID is at least 0 when the array is non-empty. An empty array
        // leaves it at -1 and skips the redraw.
        if (LastTutorID >= 0) {
            int TutorIDv = LastTutorID;
            if (TutorIDv > 24) TutorIDv = 24;
            TutorText.text = H_Localization.GetTextLang("Tutor" + TutorIDv.ToString());
            for (int i = 0; i < TutorsBlocks.Length; i++) {
                TutorsBlocks[i].SetActive(false);
            }
            TutorsBlocks[LastTutorID].SetActive(true);
            TutorAddon3_5.SetActive(LastTutorID == 3 || LastTutorID == 5);
        }
    }

    /// <summary>
    /// USER_UI.singletone must already be assigned when this Awake runs, since it is dereferenced
    /// here.
    /// </summary>
    void Awake() {
        singletone = this;
        RewardBtn.SetActive(false);
        USER_UI.singletone.HonorShowPlusOne.SetActive(false);
    }

    /// <summary>
    /// Returns the target of the number-th goal of the current task, counting only non-zero goal
    /// fields in a fixed order, or -1 when there are fewer goals. Example: BuildAccumCnt = 2 and
    /// GainOfficeCOINS = 100 with Adaption 4 give 2 for number 1, 400 for number 2 and -1 for
    /// number 3. It also sets ItsTime or ItsOwerride when the chosen goal is a timer or an
    /// override-days goal.
    /// </summary>
    int OutValueThatMeetsAs(int number) {
        int rest = number;
        int Adaption = 1;


        // Only tasks flagged ADAPT_TASK_TO_MAXPOPULATION scale targets; otherwise Adaption stays
        // 1. Even then, only coin, train and sale targets are multiplied by it.
        if (TASKS[CurrentTaskID].ADAPT_TASK_TO_MAXPOPULATION) {

            // When the factor holds -1, it is recomputed with ActivateQwest's formula, here
            // skipping null links.
            if (QuestAdaptSaver == -1) {
                SummarPopulation = 0;
                for (int i = 0; i < 5; i++) {
                    if (i != 3)
                        if (USER_UI.singletone.TerraFuncLink[i] != null)
                            if (USER_UI.singletone.TerraFuncLink[i].PopulationCount != 0)
                                SummarPopulation += USER_UI.singletone.TerraFuncLink[i].PopulationCount;
                }

                QuestAdaptSaver = ((SummarPopulation) / 55);

                if (QuestAdaptSaver < 1) QuestAdaptSaver = 1;
                if (QuestAdaptSaver > 30) QuestAdaptSaver = 30;
            }
            Adaption = QuestAdaptSaver;


        }
        // Each non-zero field uses up one goal number, and rest reaches zero on the wanted one.
        // The order of these blocks must match TrackValueThatMeetsAs exactly, or a line would pair
        // one goal's target with another goal's progress.
        if (TASKS[CurrentTaskID].BuildStorageCnt != 0) {
            rest--;
            if (rest == 0)
                return (TASKS[CurrentTaskID].BuildStorageCnt);
        }
        if (TASKS[CurrentTaskID].BuildAccumCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildAccumCnt;
        }
        if (TASKS[CurrentTaskID].BuildMateriaCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildMateriaCnt;
        }
        if (TASKS[CurrentTaskID].BuildTownSquareCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildTownSquareCnt;
        }
        if (TASKS[CurrentTaskID].BuildAnyJusticeCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildAnyJusticeCnt;
        }
        if (TASKS[CurrentTaskID].BuildAnyMedicCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildAnyMedicCnt;
        }
        if (TASKS[CurrentTaskID].BuildSaladCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildSaladCnt;
        }
        if (TASKS[CurrentTaskID].Build3DprintCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].Build3DprintCnt;
        }
        if (TASKS[CurrentTaskID].BuildAnyFieldCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildAnyFieldCnt;
        }
        if (TASKS[CurrentTaskID].BuildAirportCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildAirportCnt;
        }
        if (TASKS[CurrentTaskID].BuildWaterCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildWaterCnt;
        }
        if (TASKS[CurrentTaskID].BuildTradePortalCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildTradePortalCnt;
        }
        if (TASKS[CurrentTaskID].BuildFirePost != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildFirePost;
        }
        if (TASKS[CurrentTaskID].BuildOfficeCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildOfficeCnt;
        }
        if (TASKS[CurrentTaskID].BuildUniverCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildUniverCnt;
        }
        if (TASKS[CurrentTaskID].BuildReciver != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildReciver;
        }
        if (TASKS[CurrentTaskID].BuildPeopelPlace != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].BuildPeopelPlace;
        }
        if (TASKS[CurrentTaskID].GainPopulation != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].GainPopulation;
        }


        // In SIMULATION the bridge, both-population and train goals still take a goal number but
        // report a target of 0. RefreshTaskWindow then clamps their progress to 0 and counts them
        // as met.
        if (USER_UI.SIMULATION) {
            if (TASKS[CurrentTaskID].BuildBridge != 0) {
                rest--;
                if (rest == 0)
                    return 0;
            }
            if (TASKS[CurrentTaskID].GainPopulationBoth != 0) {
                rest--;
                if (rest == 0)
                    return 0;
            }
            if (TASKS[CurrentTaskID].GainTrainCOINS != 0) {
                rest--;
                if (rest == 0)
                    return 0;
            }
        }
        else {
            if (TASKS[CurrentTaskID].BuildBridge != 0) {
                rest--;
                if (rest == 0)
                    return (TASKS[CurrentTaskID].BuildBridge);
            }
            if (TASKS[CurrentTaskID].GainPopulationBoth != 0) {
                rest--;
                if (rest == 0)
                    return TASKS[CurrentTaskID].GainPopulationBoth;
            }

            // Train coins scale with Adaption; the bridge and both-population targets do not.
            if (TASKS[CurrentTaskID].GainTrainCOINS != 0) {
                rest--;
                if (rest == 0)
                    return TASKS[CurrentTaskID].GainTrainCOINS * Adaption;
            }
        }
        if (TASKS[CurrentTaskID].DisableAeroport != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].DisableAeroport;
        }
        if (TASKS[CurrentTaskID].EnableAeroport != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].EnableAeroport;
        }
        if (TASKS[CurrentTaskID].GainEstetic != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].GainEstetic;
        }
        if (TASKS[CurrentTaskID].GainAnyPrestigeLevel != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].GainAnyPrestigeLevel;
        }
        if (TASKS[CurrentTaskID].GainEnergyPercent != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].GainEnergyPercent;
        }
        if (TASKS[CurrentTaskID].GainGeorozvidka != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].GainGeorozvidka;
        }
        if (TASKS[CurrentTaskID].ProduceWaterCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].ProduceWaterCnt;
        }
        if (TASKS[CurrentTaskID].ProduceFoodCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].ProduceFoodCnt;
        }
        if (TASKS[CurrentTaskID].ProduceMateriaCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].ProduceMateriaCnt;
        }
        if (TASKS[CurrentTaskID].ProduceEnginesCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].ProduceEnginesCnt;
        }
        if (TASKS[CurrentTaskID].ProduceGatgetCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].ProduceGatgetCnt;
        }
        if (TASKS[CurrentTaskID].ProduceMeblliCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].ProduceMeblliCnt;
        }
        if (TASKS[CurrentTaskID].ProduceAccumCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].ProduceAccumCnt;
        }
        if (TASKS[CurrentTaskID].ProduceDronesCnt != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].ProduceDronesCnt;
        }
        if (TASKS[CurrentTaskID].ProduceAsRecycle != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].ProduceAsRecycle;
        }
        // From here on, every coin and sale target is multiplied by Adaption; for example,
        // SalePortalFOOD 50 with Adaption 3 needs 150.
        if (TASKS[CurrentTaskID].GainOfficeCOINS != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].GainOfficeCOINS * Adaption;
        }
        if (TASKS[CurrentTaskID].GainTurismCOINS != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].GainTurismCOINS * Adaption;
        }
        if (TASKS[CurrentTaskID].GainPortalCOINS != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].GainPortalCOINS * Adaption;
        }
        if (TASKS[CurrentTaskID].SalePortalENGINE != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].SalePortalENGINE * Adaption;
        }
        if (TASKS[CurrentTaskID].SalePortalGADGET != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].SalePortalGADGET * Adaption;
        }
        if (TASKS[CurrentTaskID].SalePortalACCUM != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].SalePortalACCUM * Adaption;
        }
        if (TASKS[CurrentTaskID].SalePortalFOOD != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].SalePortalFOOD * Adaption;
        }
        if (TASKS[CurrentTaskID].SalePortalWATER != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].SalePortalWATER * Adaption;
        }
        if (TASKS[CurrentTaskID].SalePortalURAN != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].SalePortalURAN * Adaption;
        }
        if (TASKS[CurrentTaskID].SalePortalMATTER != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].SalePortalMATTER * Adaption;
        }
        if (TASKS[CurrentTaskID].SalePortalSALAD != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].SalePortalSALAD * Adaption;
        }
        if (TASKS[CurrentTaskID].SalePortalAPPLE != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].SalePortalAPPLE * Adaption;
        }
        if (TASKS[CurrentTaskID].SalePortalGRAPE != 0) {
            rest--;
            if (rest == 0)
                return TASKS[CurrentTaskID].SalePortalGRAPE * Adaption;
        }
        // A timer goal: the target is in seconds and is compared with TimeToDone. ItsTime tells
        // RefreshTaskWindow to show a countdown.
        if (TASKS[CurrentTaskID].TimeToDone != 0) {
            rest--;
            if (rest == 0) {
                ItsTime = true;
                return TASKS[CurrentTaskID].TimeToDone;
            }
        }
        // This goal counts only when positive, unlike the other fields, which count when non-zero.
        if (TASKS[CurrentTaskID].SPEC_OWERRIDE_DAYS > 0) {
            rest--;
            if (rest == 0) {
                ItsOwerride = true;
                int OwerrideDays = TASKS[CurrentTaskID].SPEC_OWERRIDE_DAYS;

                // At 11 or more authority points the days grow by 40% and are rounded: 5 becomes
                // 7, and 3 becomes 4 (4.2 rounded).
                if (USER_UI.PointsOfAuthority >= 11) {
                    OwerrideDays = Mathf.RoundToInt(TASKS[CurrentTaskID].SPEC_OWERRIDE_DAYS * 1.4f);
                }


                return OwerrideDays;
            }
        }

        // -1 tells the caller that this goal number does not exist.
        return (-1);
    }
    /// <summary>
    /// Side-channel flags from OutValueThatMeetsAs to RefreshTaskWindow. The caller clears both
    /// before each call so that a previous line's kind does not carry over.
    /// </summary>
    bool ItsTime = false;
    bool ItsOwerride = false;
    /// <summary>
    /// Returns the live progress for the number-th goal, walking the same non-zero task fields in
    /// the same order as OutValueThatMeetsAs; -1 when there are fewer goals. Progress may exceed
    /// the target or be negative; RefreshTaskWindow clamps it.
    /// </summary>
    int TrackValueThatMeetsAs(int number) {
        int rest = number;
        if (TASKS[CurrentTaskID].BuildStorageCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildStorageCnt;
        }
        if (TASKS[CurrentTaskID].BuildAccumCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildAccumCnt;
        }
        if (TASKS[CurrentTaskID].BuildMateriaCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildMateriaCnt;
        }
        if (TASKS[CurrentTaskID].BuildTownSquareCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildTownSquareCnt;
        }
        if (TASKS[CurrentTaskID].BuildAnyJusticeCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildAnyJusticeCnt;
        }
        if (TASKS[CurrentTaskID].BuildAnyMedicCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildAnyMedicCnt;
        }
        if (TASKS[CurrentTaskID].BuildSaladCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildSaladCnt;
        }
        if (TASKS[CurrentTaskID].Build3DprintCnt != 0) {
            rest--;
            if (rest == 0)
                return Build3DprintCnt;
        }
        if (TASKS[CurrentTaskID].BuildAnyFieldCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildAnyFieldCnt;
        }
        if (TASKS[CurrentTaskID].BuildAirportCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildAirportCnt;
        }
        if (TASKS[CurrentTaskID].BuildWaterCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildWaterCnt;
        }
        if (TASKS[CurrentTaskID].BuildTradePortalCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildTradePortalCnt;
        }
        if (TASKS[CurrentTaskID].BuildFirePost != 0) {
            rest--;
            if (rest == 0)
                return BuildFirePost;
        }
        if (TASKS[CurrentTaskID].BuildOfficeCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildOfficeCnt;
        }
        if (TASKS[CurrentTaskID].BuildUniverCnt != 0) {
            rest--;
            if (rest == 0)
                return BuildUniverCnt;
        }
        if (TASKS[CurrentTaskID].BuildReciver != 0) {
            rest--;
            if (rest == 0)
                return BuildReciver;
        }
        if (TASKS[CurrentTaskID].BuildPeopelPlace != 0) {
            rest--;
            if (rest == 0)
                return BuildPeopelPlace;
        }
        if (TASKS[CurrentTaskID].GainPopulation != 0) {
            rest--;
            if (rest == 0)
                return GainPopulation;
        }
        // Unlike OutValueThatMeetsAs, there is no SIMULATION split here: the real counter is
        // returned even when the target is 0, and the caller's clamp brings it down to 0.
        if (TASKS[CurrentTaskID].BuildBridge != 0) {
            rest--;
            if (rest == 0)
                return BuildBridge;
        }
        if (TASKS[CurrentTaskID].GainPopulationBoth != 0) {
            rest--;
            if (rest == 0)
                return GainPopulationBoth;
        }
        if (TASKS[CurrentTaskID].GainTrainCOINS != 0) {
            rest--;
            if (rest == 0)
                return GainTrainCOINS;
        }
        if (TASKS[CurrentTaskID].DisableAeroport != 0) {
            rest--;
            if (rest == 0)
                return DisableAeroport;
        }
        if (TASKS[CurrentTaskID].EnableAeroport != 0) {
            rest--;
            if (rest == 0)
                return EnableAeroport;
        }
        if (TASKS[CurrentTaskID].GainEstetic != 0) {
            rest--;
            if (rest == 0)
                return GainEstetic;
        }
        if (TASKS[CurrentTaskID].GainAnyPrestigeLevel != 0) {
            rest--;
            if (rest == 0)
                return GainAnyPrestigeLevel;
        }
        if (TASKS[CurrentTaskID].GainEnergyPercent != 0) {
            rest--;
            if (rest == 0)
                return GainEnergyPercent;
        }
        if (TASKS[CurrentTaskID].GainGeorozvidka != 0) {
            rest--;
            if (rest == 0)
                return GainGeorozvidka;
        }
        if (TASKS[CurrentTaskID].ProduceWaterCnt != 0) {
            rest--;
            if (rest == 0)
                return ProduceWaterCnt;
        }
        if (TASKS[CurrentTaskID].ProduceFoodCnt != 0) {
            rest--;
            if (rest == 0)
                return ProduceFoodCnt;
        }
        if (TASKS[CurrentTaskID].ProduceMateriaCnt != 0) {
            rest--;
            if (rest == 0)
                return ProduceMateriaCnt;
        }
        if (TASKS[CurrentTaskID].ProduceEnginesCnt != 0) {
            rest--;
            if (rest == 0)
                return ProduceEnginesCnt;
        }
        if (TASKS[CurrentTaskID].ProduceGatgetCnt != 0) {
            rest--;
            if (rest == 0)
                return ProduceGatgetCnt;
        }
        if (TASKS[CurrentTaskID].ProduceMeblliCnt != 0) {
            rest--;
            if (rest == 0)
                return ProduceMeblliCnt;
        }
        if (TASKS[CurrentTaskID].ProduceAccumCnt != 0) {
            rest--;
            if (rest == 0)
                return ProduceAccumCnt;
        }
        if (TASKS[CurrentTaskID].ProduceDronesCnt != 0) {
            rest--;
            if (rest == 0) {
                // Drone progress is the current terra's drone count minus 3; for example, 5 drones
                // count as 2. Fewer than 3 drones give a negative value that the caller clamps to
                // 0, and no current terra gives 0.
                if (USER_UI.singletone == null || USER_UI.singletone.CurrentTerra == null) return 0;
                return USER_UI.singletone.CurrentTerra.DronesCnt - 3;
            }
        }
        if (TASKS[CurrentTaskID].ProduceAsRecycle != 0) {
            rest--;
            if (rest == 0)
                return ProduceAsRecycle;
        }
        if (TASKS[CurrentTaskID].GainOfficeCOINS != 0) {
            rest--;
            if (rest == 0)
                return GainOfficeCOINS;
        }
        if (TASKS[CurrentTaskID].GainTurismCOINS != 0) {
            rest--;
            if (rest == 0)
                return GainTurismCOINS;
        }
        if (TASKS[CurrentTaskID].GainPortalCOINS != 0) {
            rest--;
            if (rest == 0)
                return GainPortalCOINS;
        }
        if (TASKS[CurrentTaskID].SalePortalENGINE != 0) {
            rest--;
            if (rest == 0)
                return SalePortalENGINE;
        }
        if (TASKS[CurrentTaskID].SalePortalGADGET != 0) {
            rest--;
            if (rest == 0)
                return SalePortalGADGET;
        }
        if (TASKS[CurrentTaskID].SalePortalACCUM != 0) {
            rest--;
            if (rest == 0)
                return SalePortalACCUM;
        }
        if (TASKS[CurrentTaskID].SalePortalFOOD != 0) {
            rest--;
            if (rest == 0)
                return SalePortalFOOD;
        }
        if (TASKS[CurrentTaskID].SalePortalWATER != 0) {
            rest--;
            if (rest == 0)
                return SalePortalWATER;
        }
        if (TASKS[CurrentTaskID].SalePortalURAN != 0) {
            rest--;
            if (rest == 0)
                return SalePortalURAN;
        }
        if (TASKS[CurrentTaskID].SalePortalMATTER != 0) {
            rest--;
            if (rest == 0)
                return SalePortalMATTER;
        }
        if (TASKS[CurrentTaskID].SalePortalSALAD != 0) {
            rest--;
            if (rest == 0)
                return SalePortalSALAD;
        }
        if (TASKS[CurrentTaskID].SalePortalAPPLE != 0) {
            rest--;
            if (rest == 0)
                return SalePortalAPPLE;
        }
        if (TASKS[CurrentTaskID].SalePortalGRAPE != 0) {
            rest--;
            if (rest == 0)
                return SalePortalGRAPE;
        }
        if (TASKS[CurrentTaskID].TimeToDone != 0) {
            rest--;
            if (rest == 0) {
                return TimeToDone;
            }
        }

        // Progress is the static SPEC_OWERRIDE_DAYS, which is -1 after a reset and clamps to 0.
        if (TASKS[CurrentTaskID].SPEC_OWERRIDE_DAYS > 0) {
            rest--;
            if (rest == 0) {
                return SPEC_OWERRIDE_DAYS;
            }
        }

        return (-1);
    }





    /// <summary>
    /// Settles the current task and moves on. A win adds REVARD_COINS_Adapted, the value
    /// RefreshTaskWindow last computed, to ICmoney and to Stats_RESERVED1[9], and calls Honor_inc
    /// when REVARD_HONOR is set. A loss subtracts half and adds that half to Stats_RESERVED1[5].
    /// CurrentTerra must be set. It then hides the task UI, picks the next id, resets counters
    /// through ActivateQwest and redraws.
    /// </summary>
    public void GetRevard(bool Win) {
        if (Win) {
            USER_UI.singletone.CurrentTerra.ICmoney += TASKS[CurrentTaskID].REVARD_COINS_Adapted;
            H.Notify_add(false, Vector3.zero, USER_UI.singletone.ICmoneyIcon, 5.0f, false, "+" + TASKS[CurrentTaskID].REVARD_COINS_Adapted.ToString());
            if (TASKS[CurrentTaskID].REVARD_HONOR) USER_UI.singletone.Honor_inc();
            USER_UI.singletone.CurrentTerra.Stats_RESERVED1[9] += TASKS[CurrentTaskID].REVARD_COINS_Adapted;

        }
        else {
            // Half is taken by integer division: an adapted value of 175 charges 87, and the same
            // 87 is shown and logged.
            USER_UI.singletone.CurrentTerra.ICmoney -= TASKS[CurrentTaskID].REVARD_COINS_Adapted / 2;
            USER_UI.singletone.CurrentTerra.Stats_RESERVED1[5] += TASKS[CurrentTaskID].REVARD_COINS_Adapted / 2;
            H.Notify_add(false, Vector3.zero, USER_UI.singletone.ICmoneyIcon, 5.0f, false, "-" + (TASKS[CurrentTaskID].REVARD_COINS_Adapted / 2).ToString());
        }
        USER_UI.TerraCheck = 50f;

        Taskbar.SetActive(false);
        Taskbar.transform.parent.GetComponent<Animation>().Stop();
        RewardBtn.SetActive(false);
        ShtrafBtn.SetActive(false);
        USER_UI.singletone.HonorShowPlusOne.SetActive(false);



        // The finished id and whether it was an orbital order steer the draw. The next id must
        // differ from it, and with both event kinds on, the kind alternates.
        int OldMission = CurrentTaskID;
        bool OldMissionOrb = TASKS[CurrentTaskID].ORBITAL_ORDER;
        // Below 24 the increment alone gives the next task, so tutorial ids run in order.
        CurrentTaskID++;

        USER_UI.singletone.TARGET_OWERRIDE = 0;

        // The skip button stays visible only while tutorial ids remain ahead.
        SkipTutBtn.SetActive(CurrentTaskID < 24);

        // Draws until an id passes every filter; continue redraws and break accepts. If neither
        // event kind is allowed, the loop ends at once with 34.
        if (CurrentTaskID >= 24) {
            do {
                if (!USER_UI.Allow_OrbitalOrder && USER_UI.Allow_Disaster) {
                    CurrentTaskID = GetFromPool(false);
                }
                else if (USER_UI.Allow_OrbitalOrder && !USER_UI.Allow_Disaster) {
                    CurrentTaskID = GetFromPool(true);
                }
                else if (USER_UI.Allow_OrbitalOrder && USER_UI.Allow_Disaster) {
                    // With both kinds allowed the flag flips the kind: an orbital order is
                    // followed by a pooled event, and a pooled event by an orbital id 35..40.
                    CurrentTaskID = GetFromPool(!OldMissionOrb);
                }

                if (!USER_UI.Allow_Disaster && !USER_UI.Allow_OrbitalOrder) {
                    CurrentTaskID = 34;
                    break;
                }
                // At 20 or more authority points with marauders allowed, 32 is swapped for 33
                // before the filters run. It therefore escapes the cap that rejects 32 above 19.
                if (CurrentTaskID == 32 && USER_UI.PointsOfAuthority >= 20 && USER_UI.Allow_DisasterMaradeurs)
                    CurrentTaskID = 33;

                // In DEV_MODE, holding Left Shift forces task 30 and skips every filter and the
                // repeat check.
                if (H.DEV_MODE && Input.GetKey(KeyCode.LeftShift)) {
                    CurrentTaskID = 30;
                    break;
                }
                // Task 33 needs at least 3 authority points and marauders allowed.
                if (CurrentTaskID == 33 && USER_UI.PointsOfAuthority < 3) continue;
                if (CurrentTaskID == 33 && !USER_UI.Allow_DisasterMaradeurs) continue;

                // Task 32 is kept only for 7..19 authority points and outside SIMULATION.
                if (CurrentTaskID == 32 && USER_UI.PointsOfAuthority < 7) continue;
                if (CurrentTaskID == 32 && USER_UI.PointsOfAuthority > 19) continue;
                if (CurrentTaskID == 32 && USER_UI.SIMULATION) continue;

                // Task 29 needs 3 authority points, and when BeitCountGlobal is non-zero it is
                // redrawn half the time.
                if (CurrentTaskID == 29 && USER_UI.PointsOfAuthority < 3) continue;
                if (CurrentTaskID == 29 && TERRA.BeitCountGlobal != 0 && UnityEngine.Random.value <= 0.5f) continue;


                // Refuses a repeat of the finished id. A pooled id rejected here has already been
                // removed from the pool until the next refill.
                if (CurrentTaskID != OldMission) break;
            } while (true);

        }
        // ActivateQwest must run before RefreshTaskWindow so the new task's lines start from
        // zeroed counters. Setting TimeBeforeShow to 0 makes the taskbar wait for Update's show
        // gate again.
        USER_UI.singletone.SET_OWERRIDE_FX(0);
        ActivateQwest();
        RefreshTaskWindow();
        TimeBeforeShow = 0;
    }
    /// <summary>
    /// Leaves the tutorial with no reward or fine: hides the task UI and the skip button, then runs
    /// the same draw as GetRevard starting from id 24.
    /// </summary>
    public void SystemSkip()
    {
        Taskbar.SetActive(false);
        Taskbar.transform.parent.GetComponent<Animation>().Stop();
        RewardBtn.SetActive(false);
        ShtrafBtn.SetActive(false);
        SkipTutBtn.SetActive(false);

        // With old id 12 and a non-orbital flag, the first task after the skip is an orbital id
        // 35..40 when both kinds are allowed. Id 12 can never be rejected as a repeat, since every
        // draw is 24 or higher.
        int OldMission = 12;
        bool OldMissionOrb = false;
        CurrentTaskID = 24;
        USER_UI.singletone.TARGET_OWERRIDE = 0;


        if (CurrentTaskID >= 24)
        {
            do
            {
                if (!USER_UI.Allow_OrbitalOrder && USER_UI.Allow_Disaster)
                {
                    CurrentTaskID = GetFromPool(false);
                }
                else if (USER_UI.Allow_OrbitalOrder && !USER_UI.Allow_Disaster)
                {
                    CurrentTaskID = GetFromPool(true);
                }
                else if (USER_UI.Allow_OrbitalOrder && USER_UI.Allow_Disaster)
                {
                    CurrentTaskID = GetFromPool(!OldMissionOrb);
                }

                if (!USER_UI.Allow_Disaster && !USER_UI.Allow_OrbitalOrder)
                {
                    CurrentTaskID = 34;
                    break;
                }
                if (CurrentTaskID == 32 && USER_UI.PointsOfAuthority >= 20 && USER_UI.Allow_DisasterMaradeurs)
                    CurrentTaskID = 33;

                if (H.DEV_MODE && Input.GetKey(KeyCode.LeftShift))
                {
                    CurrentTaskID = 30;
                    break;
                }
                if (CurrentTaskID == 33 && USER_UI.PointsOfAuthority < 3) continue;
                if (CurrentTaskID == 33 && !USER_UI.Allow_DisasterMaradeurs) continue;

                if (CurrentTaskID == 32 && USER_UI.PointsOfAuthority < 7) continue;
                if (CurrentTaskID == 32 && USER_UI.PointsOfAuthority > 19) continue;
                if (CurrentTaskID == 32 && USER_UI.SIMULATION) continue;

                if (CurrentTaskID == 29 && USER_UI.PointsOfAuthority < 3) continue;
                if (CurrentTaskID == 29 && TERRA.BeitCountGlobal != 0 && UnityEngine.Random.value <= 0.5f) continue;


                if (CurrentTaskID != OldMission) break;
            } while (true);

        }
        USER_UI.singletone.SET_OWERRIDE_FX(0);
        ActivateQwest();
        RefreshTaskWindow();
        TimeBeforeShow = 0;
    }

    public void SkipTutor() {
        // Asks for confirmation with the SkipTutorAsk text and passes a delegate that runs
        // SystemSkip to H.Message_Show as the callback.
        H.H_delegate Evaction = delegate () {
            SystemSkip();
        };
        H.Message_Show("SkipTutorAsk", "yes", "no", Evaction);

    }

    /// <summary>
    /// Seconds the taskbar has been eligible to show. Update resets it to 0 while the day gate
    /// blocks and whenever gameplay is inactive.
    /// </summary>
    public static float TimeBeforeShow = 0;
    /// <summary>
    /// Drives the per-second tick in Update; static so that ActivateQwest can restart it.
    /// </summary>
    private static float AutorefreshTimer = 0;

    /// <summary>
    /// Index into TASKS; -1 means no task has started. Update turns it into 0 the first time the
    /// taskbar shows.
    /// </summary>
    public static int CurrentTaskID = -1;

    /// <summary>
    /// Redraws the task window and decides the outcome. For each visible line i it takes the target
    /// and progress of goal i + 1, marks the line done or failed, and folds the result into win.
    /// Afterwards it shows the reward button when every goal is met with no failure, or the fine
    /// button when a failure was found. It also fixes REVARD_COINS_Adapted, which GetRevard later
    /// pays or halves.
    /// </summary>
    public void RefreshTaskWindow() {
        if (CurrentTaskID != -1) {
            PrognozText.text = H_Localization.GetTextLang(TASKS[CurrentTaskID].PROGNOSE_TEXT);
            TitleTask.text = H_Localization.GetTextLang(TASKS[CurrentTaskID].TITLE);

            bool win = true;
            bool LetShowShtraf = false;
            for (int i = 0; i < TaskText.Length; i++) {
                TaskText[i].text = "";
            }

            // A line is shown only when its text key is longer than 2 characters, so empty or very
            // short keys hide it.
            TaskLine[0].SetActive(TASKS[CurrentTaskID].TASK_TEXT.Length > 2);
            TaskLine[1].SetActive(TASKS[CurrentTaskID].TASK_TEXT2.Length > 2);
            TaskLine[2].SetActive(TASKS[CurrentTaskID].TASK_TEXT3.Length > 2);
            for (int i = 0; i < TaskLine.Length; i++)
                if (TaskLine[i].activeSelf) {

                    if (i == 0) TaskText[i].text = H_Localization.GetTextLang(TASKS[CurrentTaskID].TASK_TEXT);
                    if (i == 1) TaskText[i].text = H_Localization.GetTextLang(TASKS[CurrentTaskID].TASK_TEXT2);
                    if (i == 2) TaskText[i].text = H_Localization.GetTextLang(TASKS[CurrentTaskID].TASK_TEXT3);

                    ItsTime = false;
                    ItsOwerride = false;

                    int ToWin = OutValueThatMeetsAs(i + 1);
                    int CurrentWin = TrackValueThatMeetsAs(i + 1);
                    // Progress is clamped into 0..target so the bar and text never exceed the
                    // goal. A negative counter, such as SPEC_OWERRIDE_DAYS at -1, shows 0.
                    if (CurrentWin < 0) CurrentWin = 0;
                    if (CurrentWin > ToWin) CurrentWin = ToWin;

                    if (ItsOwerride) {
                        TaskProgressText[i].text = CurrentWin.ToString() + " / " + ToWin.ToString();
                        TaskProgress[i].fillAmount = ((float)CurrentWin / (float)ToWin);

                        bool FailVar = (!win && !(CurrentWin < ToWin));
                        if (FailVar)
                            LetShowShtraf = true;

                        if (FailVar && i - 1 >= 0)
                            TaskFail[i - 1].SetActive(true);
                        if (FailVar && i - 2 >= 0)
                            TaskFail[i - 2].SetActive(true);
                        TaskFail[i].SetActive((FailVar));
                        TaskDone[i].SetActive((win && !(CurrentWin < ToWin)));

                    } else
                    if (ItsTime) {
                        // Remaining time is shown as m:ss with the bar draining. Target 300 with
                        // 125 elapsed leaves 175 s, shown as 2:55 with fill 175/300, about 0.58.
                        int SecondsLeft = (ToWin - CurrentWin);
                        int MinutesLeft = SecondsLeft / 60;
                        SecondsLeft -= (MinutesLeft * 60);
                        TaskProgressText[i].text = MinutesLeft.ToString("0") + ":" + SecondsLeft.ToString("00");
                        TaskProgress[i].fillAmount = ((ToWin - (float)CurrentWin) / (float)ToWin);
                        // A timer on the first line is a wait: it never fails, and win becomes
                        // true only once the time has passed. Until then the reward is held back
                        // whatever the later lines show.
                        if (i == 0) {
                            TaskFail[i].SetActive(false);
                            win = (CurrentWin >= ToWin);
                            TaskDone[i].SetActive((win));
                        }
                        else {
                            // A timer on a later line is a deadline. When it runs out, this line
                            // and the lines above are marked failed; the fine is offered only if
                            // an earlier goal was unmet.
                            TaskFail[i].SetActive((CurrentWin >= ToWin));
                            if (CurrentWin >= ToWin && i - 1 >= 0)
                                TaskFail[i - 1].SetActive(true);
                            if (CurrentWin >= ToWin && i - 2 >= 0)
                                TaskFail[i - 2].SetActive(true);
                            // The timer line shows done while every earlier line is met.
                            TaskDone[i].SetActive((win));
                            if (!win && CurrentWin >= ToWin)
                                LetShowShtraf = true;
                        }
                    }
                    else {
                        // Plain count goal: done once progress reaches the target.
                        TaskProgressText[i].text = CurrentWin.ToString() + " / " + ToWin.ToString();
                        TaskProgress[i].fillAmount = ((float)CurrentWin / (float)ToWin);
                        TaskFail[i].SetActive(false);
                        TaskDone[i].SetActive((CurrentWin >= ToWin));
                    }
                    // Timer lines do not clear win here; a first-line timer sets win itself above.
                    if (!ItsTime && CurrentWin < ToWin) win = false;
                }
            RewardBtn.SetActive(win && !LetShowShtraf);
            if (win) {
                // The +1 honor hint appears only below 15 authority points.
                if (TASKS[CurrentTaskID].REVARD_HONOR && USER_UI.PointsOfAuthority < 15) USER_UI.singletone.HonorShowPlusOne.SetActive(true);
                // The reward is recomputed from REVARD_COINS on every refresh, so the bonus
                // follows current population until the refreshing stops.
                TASKS[CurrentTaskID].REVARD_COINS_Adapted = TASKS[CurrentTaskID].REVARD_COINS;
                if (TASKS[CurrentTaskID].REVARD_ADAPT) {

                    SummarPopulation = 0;
                    for (int i = 0; i < 5; i++) {
                        if (i != 3)
                            if (USER_UI.singletone.TerraFuncLink[i] != null)
                                if (USER_UI.singletone.TerraFuncLink[i].PopulationCount != 0)
                                    SummarPopulation += USER_UI.singletone.TerraFuncLink[i].PopulationCount;
                    }


                    // Population bonus: (population - 200) / 40, clamped to 0..70, times 30. 1000
                    // people give 20 * 30 = 600; 100 people give a negative quotient that is
                    // clamped to 0; the cap is 2100.
                    int PopulationBonus = ((SummarPopulation - 200) / 40);
                    if (PopulationBonus < 0) PopulationBonus = 0;
                    if (PopulationBonus > 70) PopulationBonus = 70;
                    PopulationBonus = PopulationBonus * 30;

                    TASKS[CurrentTaskID].REVARD_COINS_Adapted += PopulationBonus;
                }
                RewardCoins.text = "+" + (TASKS[CurrentTaskID].REVARD_COINS_Adapted).ToString() + "¢";
                USER_UI.singletone.CallWomanSpeech(0);
                // Restarts the auto-pay countdown. Update's tick stops calling this refresh while
                // either button is visible, so the countdown is not restarted from there.
                AutoPayTimer = 0;
            }
            ShtrafBtn.SetActive(LetShowShtraf);
            if (LetShowShtraf) {

                SummarPopulation = 0;
                for (int i = 0; i < 5; i++) {
                    if (i != 3)
                        if (USER_UI.singletone.TerraFuncLink[i] != null)
                            if (USER_UI.singletone.TerraFuncLink[i].PopulationCount != 0)
                                SummarPopulation += USER_UI.singletone.TerraFuncLink[i].PopulationCount;
                }


                // The fine bonus uses a larger scale: the quotient is clamped to 0..150, then
                // multiplied by 50. Example: REVARD_COINS 200 becomes 350 after the 1.75 factor;
                // 600 people add 10 * 50 = 500 for a total of 850, and the fine shown and charged
                // is 425.
                int PopulationBonus = ((SummarPopulation - 200) / 40);
                if (PopulationBonus < 0) PopulationBonus = 0;
                if (PopulationBonus > 150) PopulationBonus = 150;
                PopulationBonus = PopulationBonus * 50;


                // The base fine value is REVARD_COINS times 1.75, rounded; the bonus is added only
                // when REVARD_ADAPT is set.
                TASKS[CurrentTaskID].REVARD_COINS_Adapted = Mathf.RoundToInt((float)TASKS[CurrentTaskID].REVARD_COINS * 1.75f);
                if (TASKS[CurrentTaskID].REVARD_ADAPT) {
                    TASKS[CurrentTaskID].REVARD_COINS_Adapted += PopulationBonus;
                }
                ShtrafCoins.text = "-" + (TASKS[CurrentTaskID].REVARD_COINS_Adapted / 2).ToString() + "¢";
                USER_UI.singletone.CallWomanSpeech(6);
                AutoPayTimer = 0;
            }
        }
    }

    public UnityEngine.UI.Text TutorText;
    public GameObject TutBack;
    public GameObject TutNext;
    /// <summary>
    /// Task definitions, indexed by CurrentTaskID. Orbital draws reach ids up to 40, so the array
    /// must cover them.
    /// </summary>
    public Task[] TASKS;
    /// <summary>
    /// Tutorial panels indexed by tutorial id; SetTutor and SetTutorOther leave exactly one of them
    /// active.
    /// </summary>
    public GameObject[] TutorsBlocks;
    public GameObject TutorAddon3_5;

    public Text TitleTask;
    public GameObject Taskbar;
    public GameObject RewardBtn;
    public GameObject SkipTutBtn;
    public Text RewardCoins;
    public GameObject Prognoz;
    public Text PrognozText;
    public GameObject CalmTimerExp;
    public Image CalmTimerExpFiller;
    public GameObject ShtrafBtn;
    public Text ShtrafCoins;


    /// <summary>
    /// Shared 0..1 countdown for automatic payment. The reward and fine buttons use the same timer
    /// and are never shown together.
    /// </summary>
    public float AutoPayTimer;
    public Image AutoRewardTimer;
    public Image AutoShtrafTimer;


    /// <summary>
    /// Parallel per-line arrays: RefreshTaskWindow reads TaskLine 0..2 and indexes TaskDone,
    /// TaskFail, TaskText, TaskProgress and TaskProgressText by the same line number. Each
    /// therefore needs at least three entries.
    /// </summary>
    public GameObject[] TaskLine;
    public GameObject[] TaskDone;
    public GameObject[] TaskFail;
    public Text[] TaskText;
    public Image[] TaskProgress;
    public Text[] TaskProgressText;


    /// <summary>
    /// Runs every frame during gameplay. It tops up resources for early tutorial tasks, trims
    /// orbital core stock for sale goals and draws the calm timer. It then either gates the
    /// taskbar's appearance or, while the taskbar is shown, runs auto-payment and a roughly
    /// once-per-second progress tick. Outside gameplay it resets TimeBeforeShow and hides the
    /// taskbar.
    /// </summary>
    void Update() {
        if (H.Main_Gameplay && USER_UI.singletone.gameObject.activeSelf) {

            // Up to task 7 (including before the first task), with MetalCount at 0, adds 2 to slot
            // 0 of Tov and TovVIRT in the first active storage holding below 15. One storage is
            // topped up per frame.
            if (CurrentTaskID <= 7 && USER_UI.singletone.CurrentTerra != null && USER_UI.singletone.CurrentTerra.MetalCount == 0) {
                for (int i = 0; i < USER_UI.singletone.CurrentTerra.AllStrgBOOL.Length; i++) {
                    if (USER_UI.singletone.CurrentTerra.AllStrgBOOL[i] && USER_UI.singletone.CurrentTerra.AllStrg[i].Tov[0] < 15) {
                        USER_UI.singletone.CurrentTerra.AllStrg[i].Tov[0] += 2;
                        USER_UI.singletone.CurrentTerra.AllStrg[i].TovVIRT[0] += 2;
                        break;
                    }
                }
            }
            // The same top-up for slot 12, up to task 13 while TERRA.SaladGlobal is 0, filling
            // storages holding below 4.
            if (CurrentTaskID <= 13 && USER_UI.singletone.CurrentTerra != null && TERRA.SaladGlobal == 0) {
                for (int i = 0; i < USER_UI.singletone.CurrentTerra.AllStrgBOOL.Length; i++) {
                    if (USER_UI.singletone.CurrentTerra.AllStrgBOOL[i] && USER_UI.singletone.CurrentTerra.AllStrg[i].Tov[12] < 4) {
                        USER_UI.singletone.CurrentTerra.AllStrg[i].Tov[12] += 2;
                        USER_UI.singletone.CurrentTerra.AllStrg[i].TovVIRT[12] += 2;
                        break;
                    }
                }
            }
            // Up to task 23, while TERRA.OfficeCountGlobal is 0, adds 10 money per frame as long
            // as the current terra holds under 750.
            if (CurrentTaskID <= 23 && TERRA.OfficeCountGlobal == 0 && USER_UI.singletone.CurrentTerra != null && USER_UI.singletone.CurrentTerra.ICmoney < 750) USER_UI.singletone.CurrentTerra.ICmoney += 10;

            // For each sale goal of the current task, when the orbital core holds more than its
            // maximum minus 200 of that good, removes 20 from both Tov and TovVIRT each frame,
            // keeping room in the store. The pairing of SalePortal fields to slots is fixed here.
            if (CurrentTaskID != -1 && USER_UI.OrbCoreLinkAsBool) {
                if (TASKS[CurrentTaskID].SalePortalACCUM > 0 && USER_UI.OrbCoreLink.Tov[5] > USER_UI.OrbCoreLink.TovMax[5] - 200) {
                    USER_UI.OrbCoreLink.Tov[5] -= 20;
                    USER_UI.OrbCoreLink.TovVIRT[5] -= 20;
                }
                if (TASKS[CurrentTaskID].SalePortalENGINE > 0 && USER_UI.OrbCoreLink.Tov[6] > USER_UI.OrbCoreLink.TovMax[6] - 200) {
                    USER_UI.OrbCoreLink.Tov[6] -= 20;
                    USER_UI.OrbCoreLink.TovVIRT[6] -= 20;
                }
                if (TASKS[CurrentTaskID].SalePortalFOOD > 0 && USER_UI.OrbCoreLink.Tov[2] > USER_UI.OrbCoreLink.TovMax[2] - 200) {
                    USER_UI.OrbCoreLink.Tov[2] -= 20;
                    USER_UI.OrbCoreLink.TovVIRT[2] -= 20;
                }

                if (TASKS[CurrentTaskID].SalePortalGADGET > 0 && USER_UI.OrbCoreLink.Tov[9] > USER_UI.OrbCoreLink.TovMax[9] - 200) {
                    USER_UI.OrbCoreLink.Tov[9] -= 20;
                    USER_UI.OrbCoreLink.TovVIRT[9] -= 20;
                }

                if (TASKS[CurrentTaskID].SalePortalURAN > 0 && USER_UI.OrbCoreLink.Tov[4] > USER_UI.OrbCoreLink.TovMax[4] - 200) {
                    USER_UI.OrbCoreLink.Tov[4] -= 20;
                    USER_UI.OrbCoreLink.TovVIRT[4] -= 20;
                }
                if (TASKS[CurrentTaskID].SalePortalWATER > 0 && USER_UI.OrbCoreLink.Tov[1] > USER_UI.OrbCoreLink.TovMax[1] - 200) {
                    USER_UI.OrbCoreLink.Tov[1] -= 20;
                    USER_UI.OrbCoreLink.TovVIRT[1] -= 20;
                }


                if (TASKS[CurrentTaskID].SalePortalMATTER > 0 && USER_UI.OrbCoreLink.Tov[0] > USER_UI.OrbCoreLink.TovMax[0] - 200) {
                    USER_UI.OrbCoreLink.Tov[0] -= 20;
                    USER_UI.OrbCoreLink.TovVIRT[0] -= 20;
                }
                if (TASKS[CurrentTaskID].SalePortalSALAD > 0 && USER_UI.OrbCoreLink.Tov[12] > USER_UI.OrbCoreLink.TovMax[12] - 200) {
                    USER_UI.OrbCoreLink.Tov[12] -= 20;
                    USER_UI.OrbCoreLink.TovVIRT[12] -= 20;
                }
                if (TASKS[CurrentTaskID].SalePortalAPPLE > 0 && USER_UI.OrbCoreLink.Tov[13] > USER_UI.OrbCoreLink.TovMax[13] - 200) {
                    USER_UI.OrbCoreLink.Tov[13] -= 20;
                    USER_UI.OrbCoreLink.TovVIRT[13] -= 20;
                }
                if (TASKS[CurrentTaskID].SalePortalGRAPE > 0 && USER_UI.OrbCoreLink.Tov[11] > USER_UI.OrbCoreLink.TovMax[11] - 200) {
                    USER_UI.OrbCoreLink.Tov[11] -= 20;
                    USER_UI.OrbCoreLink.TovVIRT[11] -= 20;
                }
            }

            if (CurrentTaskID != -1) {
                // The calm timer shows between tasks: when neither the prognosis nor the taskbar
                // is up and at least one random event kind is allowed.
                CalmTimerExp.SetActive(!Prognoz.activeSelf && !Taskbar.activeSelf && (USER_UI.Allow_OrbitalOrder || USER_UI.Allow_Disaster));
                if (TASKS[CurrentTaskID].ORBITAL_ORDER)
                {
                    // The orbital fill counts waited days plus the day fraction minus half a day,
                    // over WAIT_DAYS. One day waited at minute 720 with WAIT_DAYS 4 gives (1 + 0.5
                    // - 0.5) / 4 = 0.25.
                    CalmTimerExpFiller.fillAmount = ((float)WAIT_DAYS_PROGNOUSE + ((float)USER_UI.MinutesOfDay / 1440.0f) - 0.5f) / ((float)(TASKS[CurrentTaskID].WAIT_DAYS));
                }
                else
                {
                    // Other tasks divide by WAIT_DAYS - 2: two days plus minute 360 with WAIT_DAYS
                    // 6 give 2.25 / 4 = 0.5625.
                    CalmTimerExpFiller.fillAmount = ((float)WAIT_DAYS_PROGNOUSE + ((float)USER_UI.MinutesOfDay / 1440.0f)) / ((float)(TASKS[CurrentTaskID].WAIT_DAYS -2));
                }
                
            }
            else {
                CalmTimerExp.SetActive(false);
            }

            if (!Taskbar.activeSelf) {
                // TimeBeforeShow grows while the taskbar is hidden. Any frame that passes the gate
                // with it above 0.001 shows the taskbar.
                TimeBeforeShow += Time.deltaTime;
                if (CurrentTaskID != -1 && TASKS[CurrentTaskID].WAIT_DAY_START && SPEC_OWERRIDE_DAYS < 0) {
                    // Day-start tasks with no override days running show only between hours 12 and
                    // 14, and only once WAIT_DAYS_PROGNOUSE has reached WAIT_DAYS. Any other frame
                    // resets the wait.
                    if (USER_UI.HourOut < 12 || USER_UI.HourOut > 14 || WAIT_DAYS_PROGNOUSE < TASKS[CurrentTaskID].WAIT_DAYS) TimeBeforeShow = 0;
                }
                if (TimeBeforeShow > 0.001f) {
                    // The first appearance starts task 0 before the taskbar is shown.
                    if (CurrentTaskID == -1) {
                        CurrentTaskID = 0;
                        ActivateQwest();
                        RefreshTaskWindow();
                    }
                    Taskbar.transform.parent.GetComponent<Animation>().Play();
                    Taskbar.SetActive(true);
                    Prognoz.SetActive(false);
                    // the raiders' task comes with its raid
                    if (CurrentTaskID == 33) USER_UI.singletone.Raid();

                }
            }
            else
            {
                // Auto-payment pauses while the pause panel is active.
                if (!USER_UI.singletone.PauseON.activeSelf) {
                    if (RewardBtn.activeSelf) {
                        // At 0.025 per unscaled second the bar fills in 40 real seconds regardless
                        // of time scale, then the reward is paid or the fine charged
                        // automatically.
                        AutoPayTimer += 0.025f*Time.unscaledDeltaTime;
                        AutoRewardTimer.fillAmount = AutoPayTimer;
                        if (AutoPayTimer > 1) {
                            GetRevard(true);
                            AutoPayTimer = 0;
                        }
                    }
                    if (ShtrafBtn.activeSelf) {
                        AutoPayTimer += 0.025f*Time.unscaledDeltaTime;
                        AutoShtrafTimer.fillAmount = AutoPayTimer;
                        if (AutoPayTimer > 1) {
                            GetRevard(false);
                            AutoPayTimer = 0;
                        }
                    }
                }

                // The tick uses scaled time and resets to 0 instead of subtracting one, so each
                // step takes slightly over a second of game time.
                AutorefreshTimer += Time.deltaTime;
                if (AutorefreshTimer > 1) {
                    AutorefreshTimer = 0;
                    // Progress freezes once the outcome is shown, so TimeToDone and the counters
                    // stop changing.
                    if (!RewardBtn.activeSelf && !ShtrafBtn.activeSelf) {

                        TimeToDone++;
                        if (USER_UI.singletone.CurrentTerra != null) {
                            // Energy as a percent of need: production 60 against a requirement of
                            // 80 gives 75. No requirement counts as 100.
                            GainEnergyPercent = USER_UI.singletone.CurrentTerra.EnergyRequire == 0 ? 100 : Mathf.RoundToInt(100f / USER_UI.singletone.CurrentTerra.EnergyRequire * USER_UI.singletone.CurrentTerra.EnergyProduce);
                            // Aesthetics count only on a populated terra, as a tenth of Beaut,
                            // rounded.
                            if (USER_UI.singletone.CurrentTerra.PopulationCount > 0)
                                GainEstetic = Mathf.RoundToInt((float)(USER_UI.singletone.CurrentTerra.Beaut / 10));
                            else
                                GainEstetic = 0;

                            // GainPopulation is the largest population among the current terra and
                            // the other terras whose NewCliff object is active.
                            GainPopulation = USER_UI.singletone.CurrentTerra.PopulationCount;
                            for (int i = 0; i < USER_UI.singletone.NewCliff.Length; i++) {
                                if (USER_UI.singletone.NewCliff[i].activeSelf)
                                    if (i != USER_UI.singletone.CurrentTerra.ID)
                                        if (USER_UI.singletone.AllTERRA[i].PopulationCount > GainPopulation) {
                                            GainPopulation = USER_UI.singletone.AllTERRA[i].PopulationCount;
                                        }
                            }

                            GainPopulationBoth = 0;
                            SummarPopulation = 0;
                            for (int i = 0; i < 5; i++) {
                                if (i != 3)
                                    if (USER_UI.singletone.TerraFuncLink[i] != null)
                                        if (USER_UI.singletone.TerraFuncLink[i].PopulationCount != 0)
                                            SummarPopulation += USER_UI.singletone.TerraFuncLink[i].PopulationCount;
                            }

                            // GainPopulationBoth is the total over the linked terras minus that
                            // largest one: populations 300, 120 and 50 give 470 - 300 = 170.
                            GainPopulationBoth = SummarPopulation - GainPopulation;

                            // Highest rounded PopulationIncreasePow among the current terra and
                            // the other active terras.
                            GainAnyPrestigeLevel = Mathf.RoundToInt(USER_UI.singletone.CurrentTerra.PopulationIncreasePow);
                            for (int i = 0; i < USER_UI.singletone.AllTERRA.Length; i++) {
                                if (USER_UI.singletone.NewCliff[i].activeSelf)
                                    if (i != USER_UI.singletone.CurrentTerra.ID)
                                        if (Mathf.RoundToInt(USER_UI.singletone.AllTERRA[i].PopulationIncreasePow) > GainAnyPrestigeLevel)
                                            GainAnyPrestigeLevel = Mathf.RoundToInt(USER_UI.singletone.AllTERRA[i].PopulationIncreasePow);
                            }
                        }
                        else {
                            // Without a current terra these fall to 0, while GainPopulation keeps
                            // its last value.
                            GainEnergyPercent = 0;
                            GainEstetic = 0;
                            GainPopulationBoth = 0;
                            GainAnyPrestigeLevel = 0;
                        }

                        // Build counters are copied from TERRA global totals, so they reflect what
                        // exists now rather than what was built during the task.
                        BuildAirportCnt = TERRA.AirportCountGlobal;
                        BuildAccumCnt = TERRA.AccumCountGlobal;

                        BuildTradePortalCnt = TERRA.PortalCountGlobal;
                        BuildMateriaCnt = TERRA.MateriaCountGlobal;
                        BuildTownSquareCnt = TERRA.TownSquareGlobal;
                        BuildAnyJusticeCnt = TERRA.JusticeGlobal;
                        BuildAnyMedicCnt = TERRA.MedicineGlobal;
                        BuildSaladCnt = TERRA.SaladGlobal;
                        BuildWaterCnt = TERRA.WaterCountGlobal;
                        BuildAnyFieldCnt = TERRA.PoleCountGlobal;
                        BuildUniverCnt = TERRA.UniverCountGlobal;
                        BuildFirePost = TERRA.FirePostCountGlobal;
                        BuildOfficeCnt = TERRA.OfficeCountGlobal;
                        Build3DprintCnt = TERRA.Print3DCountGlobal;
                        BuildBridge = TERRA.BridgeTwoSideCountGlobal;


                        BuildReciver = TERRA.ReciverCountGlobal;
                        BuildPeopelPlace = TERRA.HousesPlaceGlobal;

                        // Set to 100 once UnivDone[0] is true. Otherwise, only while
                        // UniverResearch is 0, it is the fill of the first child Image of that
                        // research icon times 100; in every other case it keeps its value.
                        if (USER_UI.singletone.UnivDone[0]) GainGeorozvidka = 100; else if (USER_UI.singletone.UniverResearch == 0) GainGeorozvidka = Mathf.RoundToInt(
                            USER_UI.singletone.UnivIcons[USER_UI.singletone.UniverResearch].transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount * 100.0f);

                        // Redraws with the new counters while no reward is shown.
                        // RefreshTaskWindow may reveal a button, which stops this tick.
                        if (!RewardBtn.activeInHierarchy)
                            RefreshTaskWindow();
                    }
                }
            }
        } else {
            // Outside gameplay the wait restarts, and the taskbar closes with its animation
            // stopped.
            TimeBeforeShow = 0;
            if (Taskbar.activeSelf) {
                Taskbar.SetActive(false);
                Taskbar.transform.parent.GetComponent<Animation>().Stop();
            }

        }
        
    }
}
