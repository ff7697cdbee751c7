/*
 * Plain data record for one fragment: its id, type, attribute and icon name, plus one name field
 * and one description field for each language suffix.
 */
using UnityEngine;

//碎片静态数据, one entry of FragmentConfig.xml
public class Fragment
{
    public int id;
    public FragmentType type;
    public FragmentAttribute attribute;
    public string iconName;

    public string name_chij;
    public string name_chif;
    public string name_eng;
    public string name_jap;
    public string name_kor;

    public string description_chij;
    public string description_chif;
    public string description_eng;
    public string description_jap;
    public string description_kor;
}
