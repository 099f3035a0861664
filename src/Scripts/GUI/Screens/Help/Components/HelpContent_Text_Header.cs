/*
 * Help component that shows the element's title as a header above its description.
 */
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;

public class HelpContent_Text_Header : HelpContentBase
{
    [SerializeField]
    private UILabel headerLabel;
    [SerializeField]
    private UILabel textLabel;

    public override void Init(byte elementID, HelpElementsGRSI elementData)
    {
        headerLabel.text = elementData.Title;
        textLabel.text = elementData.Description;
    }
}
