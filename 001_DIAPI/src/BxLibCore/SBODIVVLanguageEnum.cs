namespace BxLibCore
{
    /// <summary>SAP Business One's languages, named by culture; the values are SAP's language codes (OUSR.Language).</summary>
    public enum SBODIVVLanguageEnum
    {
        he_il = 1,
        en_us = 3,
        pl_pl = 5,
        de_de = 9,
        da_dk = 11,
        nb_no = 12,
        it_it = 13,
        hu_hu = 14,
        zh_cn = 15,
        nl_nl = 16,
        fi_fi = 17,
        el_gr = 18,
        pt_pt = 19,
        sv_se = 20,
        fr_fr = 22,
        es_es = 23,
        ru_ru = 24,
        cs_cz = 26,
        sk_sk = 27,
        ko_kr = 28,
        ja_jp = 30,
        tr_tr = 35
    }
}
