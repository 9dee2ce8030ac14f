/*
 * Holds one integer stored twice, under different reversible encodings, in the eight-slot Zerg
 * array. Slots 4 and 5 pick which two of slots 0 to 3 hold the copies and which formula each uses,
 * and slots 6 and 7 are keys. Get decodes the copy named by Zerg[4], and Validate checks that both
 * copies decode to the same number. Set re-rolls the indices and keys on every write. Load and the
 * operators call Validate first, and on a mismatch they set H.WasHack and overwrite the value.
 */
using UnityEngine;
using System.IO;

public class int_z 
{
    /// <summary>
    /// Slots 0 to 3 hold encoded copies (two in use, the rest stale), slots 4 and 5 hold distinct
    /// indices 0 to 3, and slots 6 and 7 hold keys.
    /// </summary>
    public int[] Zerg = new int[8];
    /// <summary>
    /// Writes all eight slots, one per line, in index order; Load reads them back in the same
    /// order.
    /// </summary>
    public void Save(StreamWriter sav)
    {
        sav.WriteLine(Zerg[0]);
        sav.WriteLine(Zerg[1]);
        sav.WriteLine(Zerg[2]);
        sav.WriteLine(Zerg[3]);
        sav.WriteLine(Zerg[4]);
        sav.WriteLine(Zerg[5]);
        sav.WriteLine(Zerg[6]);
        sav.WriteLine(Zerg[7]);
    }
    /// <summary>
    /// int.Parse throws on a malformed line or at end of stream (null); data that fails Validate is
    /// reset to 0 and sets H.WasHack.
    /// </summary>
    public void Load(StreamReader sav)
    {
        Zerg[0] = int.Parse(sav.ReadLine());
        Zerg[1] = int.Parse(sav.ReadLine());
        Zerg[2] = int.Parse(sav.ReadLine());
        Zerg[3] = int.Parse(sav.ReadLine());
        Zerg[4] = int.Parse(sav.ReadLine());
        Zerg[5] = int.Parse(sav.ReadLine());
        Zerg[6] = int.Parse(sav.ReadLine());
        Zerg[7] = int.Parse(sav.ReadLine());
        if (!Validate()) { recreateArr(); Set(0); H.WasHack = true; }
     }
    /// <summary>
    /// Uses a fixed layout: the copy in slot 3 is -v ^ Zerg[6] and the copy in slot 1 is -v ^
    /// Zerg[7]. Get then returns -(Zerg[6] ^ (-v ^ Zerg[6])) = v.
    /// </summary>
    public int_z(int StartValue)
    {
        Zerg[4] = 3; Zerg[5] = 1; Zerg[6] = 762; Zerg[7] = 245;
        if (Zerg[4] == 0) { Zerg[Zerg[4]] = StartValue ^ Zerg[6]; } else
            if (Zerg[4] == 1) { Zerg[Zerg[4]] = -StartValue ^ Zerg[7]; } else
                if (Zerg[4] == 2) { Zerg[Zerg[4]] = (((-StartValue - 7) * 3 + 2) * 5 - Zerg[7]) * 2; } else
                    if (Zerg[4] == 3) { Zerg[Zerg[4]] = -StartValue ^ Zerg[6]; }
        if (Zerg[5] == 0) { Zerg[Zerg[5]] = StartValue ^ Zerg[6]; } else
            if (Zerg[5] == 1) { Zerg[Zerg[5]] = -StartValue ^ Zerg[7]; } else
                if (Zerg[5] == 2) { Zerg[Zerg[5]] = (((-StartValue - 7) * 3 + 2) * 5 - Zerg[7]) * 2; } else
                    if (Zerg[5] == 3) { Zerg[Zerg[5]] = -StartValue ^ Zerg[6]; }
    }

    public void Set(int value)
    {
        // Random.Range with ints excludes the max, so indices are 0 to 3 and keys 100 to 998.
        // Equal picks are replaced, so the two copies never share a slot and the keys differ.
        Zerg[4] = Random.Range(0, 4); Zerg[5] = Random.Range(0, 4);
        if (Zerg[4] == Zerg[5]) { Zerg[4] = 0; Zerg[5] = 2; }
        Zerg[6] = Random.Range(100, 999); Zerg[7] = Random.Range(100, 999);
        if (Zerg[6] == Zerg[7]) { Zerg[7] = 777; Zerg[6] = 333; }

        // Get undoes mode 2 by exact divisions. For v = 5 and key 300, ((-12*3+2)*5-300)*2 = -940.
        // Decoding, -940/2+300 = -170, /5 = -34, -2 = -36, /3 = -12, +7 = -5, and negated gives 5.
        // This mode round-trips only while these products stay within int range, about 71 million
        // either way.
        if (Zerg[4] == 0){Zerg[Zerg[4]] = value ^ Zerg[6];}else
        if (Zerg[4] == 1){Zerg[Zerg[4]] = -value ^ Zerg[7];}else
        if (Zerg[4] == 2){Zerg[Zerg[4]] = (((-value - 7) * 3 + 2) * 5 - Zerg[7]) * 2;} else
        if (Zerg[4] == 3){Zerg[Zerg[4]] = -value ^ Zerg[6]; }
        if (Zerg[5] == 0){Zerg[Zerg[5]] = value ^ Zerg[6];}else
        if (Zerg[5] == 1){Zerg[Zerg[5]] = -value ^ Zerg[7];}else
        if (Zerg[5] == 2){Zerg[Zerg[5]] = (((-value - 7) * 3 + 2) * 5 - Zerg[7]) * 2;} else
        if (Zerg[5] == 3){Zerg[Zerg[5]] = -value ^ Zerg[6];}
    }

    /// <summary>
    /// Covers the twelve ordered pairs of distinct indices and compares both decoded copies; an
    /// equal pair, or an index outside 0 to 3, returns false.
    /// </summary>
    public bool Validate()
    {
               if ((Zerg[4] == 0) && (Zerg[5] == 1)) { return (Zerg[6] ^ Zerg[0]) == -(Zerg[7] ^ Zerg[1]); } else
               if ((Zerg[4] == 0) && (Zerg[5] == 2)) { return (Zerg[6] ^ Zerg[0]) == -(((Zerg[2] / 2 + Zerg[7]) / 5 - 2) / 3 + 7); } else
               if ((Zerg[4] == 0) && (Zerg[5] == 3)) { return (Zerg[6] ^ Zerg[0]) == -(Zerg[6] ^ Zerg[3]); } else
               if ((Zerg[4] == 1) && (Zerg[5] == 0)) { return -(Zerg[7] ^ Zerg[1]) == (Zerg[6] ^ Zerg[0]); } else
               if ((Zerg[4] == 1) && (Zerg[5] == 2)) { return -(Zerg[7] ^ Zerg[1]) == -(((Zerg[2] / 2 + Zerg[7]) / 5 - 2) / 3 + 7); } else
               if ((Zerg[4] == 1) && (Zerg[5] == 3)) { return -(Zerg[7] ^ Zerg[1]) == -(Zerg[6] ^ Zerg[3]); } else
               if ((Zerg[4] == 2) && (Zerg[5] == 0)) { return -(((Zerg[2] / 2 + Zerg[7]) / 5 - 2) / 3 + 7) == (Zerg[6] ^ Zerg[0]); } else
               if ((Zerg[4] == 2) && (Zerg[5] == 1)) { return -(((Zerg[2] / 2 + Zerg[7]) / 5 - 2) / 3 + 7) == -(Zerg[7] ^ Zerg[1]); } else
               if ((Zerg[4] == 2) && (Zerg[5] == 3)) { return -(((Zerg[2] / 2 + Zerg[7]) / 5 - 2) / 3 + 7) == -(Zerg[6] ^ Zerg[3]); } else
               if ((Zerg[4] == 3) && (Zerg[5] == 0)) { return -(Zerg[6] ^ Zerg[3]) == (Zerg[6] ^ Zerg[0]); } else
               if ((Zerg[4] == 3) && (Zerg[5] == 1)) { return -(Zerg[6] ^ Zerg[3]) == -(Zerg[7] ^ Zerg[1]); } else
               if ((Zerg[4] == 3) && (Zerg[5] == 2)) { return -(Zerg[6] ^ Zerg[3]) == -(((Zerg[2] / 2 + Zerg[7]) / 5 - 2) / 3 + 7);} else
                    return false;
    }
    /// <summary>
    /// Reads only the copy named by Zerg[4] without validating; the operators call Validate before
    /// using it.
    /// </summary>
    public int Get()
    {
        if (Zerg[4] == 0){  return (Zerg[6] ^ Zerg[0]);}else
        if (Zerg[4] == 1) { return -(Zerg[7] ^ Zerg[1]);} else
        if (Zerg[4] == 2) { return -(((Zerg[2] / 2 + Zerg[7]) / 5 - 2) / 3 + 7);} else
            return -(Zerg[6] ^ Zerg[3]);
    }

    /// <summary>
    /// Copies the eight slots into a newly allocated array, so the values move to a different array
    /// object with the same contents.
    /// </summary>
    public void recreateArr()
    {
        int qq1 = Zerg[0];
        int qq2 = Zerg[1];
        int qq3 = Zerg[2];
        int qq4 = Zerg[3];
        int qq5 = Zerg[4];
        int qq6 = Zerg[5];
        int qq7 = Zerg[6];
        int qq8 = Zerg[7];
        Zerg = new int[8];
        Zerg[0] = qq1;
        Zerg[1] = qq2;
        Zerg[2] = qq3;
        Zerg[3] = qq4;
        Zerg[4] = qq5;
        Zerg[5] = qq6;
        Zerg[6] = qq7;
        Zerg[7] = qq8;
    }

    //Operators
    public static int_z operator +(int_z a, int_z value)
    {
        // Each operator changes and returns the left operand itself rather than a new int_z, so
        // every reference to it sees the result. On a failed check, the left value is replaced by
        // the right one (negated for subtraction) and H.WasHack is set.
        if ((!a.Validate()) || (!value.Validate())) { a.recreateArr(); a.Set(value.Get()); H.WasHack = true; return a; }
        // Set re-rolls the indices and keys, so the stored slots change on every update even when
        // the value does not.
        a.Set(a.Get() + value.Get());
        return a;
    }
    public static int_z operator -(int_z a, int_z value)
    {
        if ((!a.Validate()) || (!value.Validate())) { a.recreateArr(); a.Set(-value.Get()); H.WasHack = true; return a; }
        a.Set(a.Get() - value.Get());
        return a;
    }
    public static int_z operator +(int_z a, int value)
    {
        if (!a.Validate()) { a.recreateArr(); a.Set(value); H.WasHack = true; return a; }
        a.Set(a.Get() + value);
        return a;
    }
    public static int_z operator -(int_z a, int value)
    {
        if (!a.Validate()) { a.recreateArr(); a.Set(-value); H.WasHack = true; return a; }
        a.Set(a.Get() - value);
        return a;
    }
}
