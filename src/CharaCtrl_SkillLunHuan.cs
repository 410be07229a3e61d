/*
 * Lets each of six ground keys and five air keys switch between several skills through a stored
 * index. A Set method records the index for one key and, if the index fits both that key's
 * animation-name array and its icon array, gives the matching Image to Ctrl. The key's GotoAndPlay
 * method later reads the same stored index and passes the matching animation name to
 * Ctrl.GotoAndPlay. So the two calls share state only through the index field, and the Set call is
 * meant to come first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaCtrl_SkillLunHuan : MonoBehaviour
{
    public CharaCtrl Ctrl;

    [Header("技能变量名")]
    public int J;   //J键
    public int K;   //K键
    public int L;   //L键
    public int U;   //U键
    public int I;   //I键
    public int H;   //H键

    public int JAir;   //空中J键
    public int LAir;   //空中L键
    public int UAir;   //空中U键
    public int IAir;   //空中I键
    public int HAir;   //空中H键

    [Header("按技能变量要跳转的动画")]
    public string[] J_name;   //J键
    public string[] K_name;   //K键
    public string[] L_name;   //L键
    public string[] U_name;   //U键
    public string[] I_name;   //I键
    public string[] H_name;   //H键

    public string[] JAir_name;   //空中J键
    public string[] LAir_name;   //空中L键
    public string[] UAir_name;   //空中U键
    public string[] IAir_name;   //空中I键
    public string[] HAir_name;   //空中H键

    [Header("对应的技能图")]
    public Image[] J_Sprite;   //J键图标
    public Image[] K_Sprite;   //K键图标
    public Image[] L_Sprite;   //L键图标
    public Image[] U_Sprite;   //U键图标
    public Image[] I_Sprite;   //I键图标
    public Image[] H_Sprite;   //H键图标

    public Image[] JAir_Sprite;   //JAIR键图标
    public Image[] LAir_Sprite;   //LAIR键图标
    public Image[] UAir_Sprite;   //UAIR键图标
    public Image[] IAir_Sprite;   //IAIR键图标
    public Image[] HAir_Sprite;   //HAIR键图标

    //J键
    public void LunHuan_SetJ(int a)
    {
        // The index is stored even when it is out of range. For example, with 3 names and 2 icons,
        // a = 2 is kept, Ctrl keeps its old icon, and LunHuan_J_GotoAndPlay will then do nothing.
        J = a;

        if (a < J_name.Length && a < J_Sprite.Length)
        {
            Ctrl.imageJ = J_Sprite[a];
        }
    }
    public void LunHuan_J_GotoAndPlay()
    {
        // Uses the same bound as LunHuan_SetJ, so only an index that could set the icon can start
        // an animation.
        if (J < J_name.Length && J < J_Sprite.Length)
        {
            Ctrl.GotoAndPlay(J_name[J]);
        }
    }


    //K键
    public void LunHuan_SetK(int a)
    {
        K = a;

        if (a < K_name.Length && a < K_Sprite.Length)
        {
            Ctrl.imageK = K_Sprite[a];
        }
    }
    public void LunHuan_K_GotoAndPlay()
    {
        if (K < K_name.Length && K < K_Sprite.Length)
        {
            Ctrl.GotoAndPlay(K_name[K]);
        }
    }


    //L键
    public void LunHuan_SetL(int a)
    {
        L = a;

        if (a < L_name.Length && a < L_Sprite.Length)
        {
            Ctrl.imageL = L_Sprite[a];
        }
    }
    public void LunHuan_L_GotoAndPlay()
    {
        if (L < L_name.Length && L < L_Sprite.Length)
        {
            Ctrl.GotoAndPlay(L_name[L]);
        }
    }


    //U键
    public void LunHuan_SetU(int a)
    {
        U = a;

        if (a < U_name.Length && a < U_Sprite.Length)
        {
            Ctrl.imageU = U_Sprite[a];
        }
    }
    public void LunHuan_U_GotoAndPlay()
    {
        if (U < U_name.Length && U < U_Sprite.Length)
        {
            Ctrl.GotoAndPlay(U_name[U]);
        }
    }


    //I键
    public void LunHuan_SetI(int a)
    {
        I = a;

        if (a < I_name.Length && a < I_Sprite.Length)
        {
            Ctrl.imageI = I_Sprite[a];
        }
    }
    public void LunHuan_I_GotoAndPlay()
    {
        if (I < I_name.Length && I < I_Sprite.Length)
        {
            Ctrl.GotoAndPlay(I_name[I]);
        }
    }


    //H键
    public void LunHuan_SetH(int a)
    {
        H = a;

        if (a < H_name.Length && a < H_Sprite.Length)
        {
            Ctrl.imageH = H_Sprite[a];
        }
    }
    public void LunHuan_H_GotoAndPlay()
    {
        if (H < H_name.Length && H < H_Sprite.Length)
        {
            Ctrl.GotoAndPlay(H_name[H]);
        }
    }





    //JAir键
    public void LunHuan_SetJAir(int a)
    {
        // The air set repeats the same pattern with its own arrays and Ctrl fields and has no K
        // entry.
        JAir = a;

        if (a < JAir_name.Length && a < JAir_Sprite.Length)
        {
            Ctrl.imageJAir = JAir_Sprite[a];
        }
    }
    public void LunHuan_JAir_GotoAndPlay()
    {
        if (JAir < JAir_name.Length && JAir < JAir_Sprite.Length)
        {
            Ctrl.GotoAndPlay(JAir_name[JAir]);
        }
    }


    //LAir键
    public void LunHuan_SetLAir(int a)
    {
        LAir = a;

        if (a < LAir_name.Length && a < LAir_Sprite.Length)
        {
            Ctrl.imageLAir = LAir_Sprite[a];
        }
    }
    public void LunHuan_LAir_GotoAndPlay()
    {
        if (LAir < LAir_name.Length && LAir < LAir_Sprite.Length)
        {
            Ctrl.GotoAndPlay(LAir_name[LAir]);
        }
    }


    //UAir键
    public void LunHuan_SetUAir(int a)
    {
        UAir = a;

        if (a < UAir_name.Length && a < UAir_Sprite.Length)
        {
            Ctrl.imageUAir = UAir_Sprite[a];
        }
    }
    public void LunHuan_UAir_GotoAndPlay()
    {
        if (UAir < UAir_name.Length && UAir < UAir_Sprite.Length)
        {
            Ctrl.GotoAndPlay(UAir_name[UAir]);
        }
    }


    //IAir键
    public void LunHuan_SetIAir(int a)
    {
        IAir = a;

        if (a < IAir_name.Length && a < IAir_Sprite.Length)
        {
            Ctrl.imageIAir = IAir_Sprite[a];
        }
    }
    public void LunHuan_IAir_GotoAndPlay()
    {
        if (IAir < IAir_name.Length && IAir < IAir_Sprite.Length)
        {
            Ctrl.GotoAndPlay(IAir_name[IAir]);
        }
    }


    //HAir键
    public void LunHuan_SetHAir(int a)
    {
        // A new index replaces the old one right away, so the next LunHuan_HAir_GotoAndPlay uses
        // it even if the icon was not updated.
        HAir = a;

        if (a < HAir_name.Length && a < HAir_Sprite.Length)
        {
            Ctrl.imageHAir = HAir_Sprite[a];
        }
    }
    public void LunHuan_HAir_GotoAndPlay()
    {
        // If nothing was ever set, HAir keeps its inspector value, which is 0 by default, and the
        // first name is played when both arrays are non-empty.
        if (HAir < HAir_name.Length && HAir < HAir_Sprite.Length)
        {
            Ctrl.GotoAndPlay(HAir_name[HAir]);
        }
    }
}
