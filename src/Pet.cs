/*
 * Builds a Pet item from a PetData config record. CreateFromData copies id, level, logic name and
 * character, and puts the single physicalName into all five localized name fields.
 */
using UnityEngine;

public class Pet : BaseItem
{
    public GameObject character;

    public int level;

    public static Pet CreateFromData(PetData data)
    {
        Pet pet = new Pet(){id = data.id, level = data.level, physicalName_chij = data.physicalName,
                physicalName_chif = data.physicalName, physicalName_eng = data.physicalName,
                physicalName_jap = data.physicalName,physicalName_kor = data.physicalName, logicName = data.logicName, character = data.character};

        return pet;
    }
}
