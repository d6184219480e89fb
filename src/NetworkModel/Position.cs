/*
 * Empty class; PlayerComboForCombo uses it as its position list element.
 */
using Donuts.Datas;
using P31RestKit;

namespace NetworkModel
{
    public class Position 
    {
    }
}
