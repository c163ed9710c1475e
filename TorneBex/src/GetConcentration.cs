/*
 * Declares GetConcentration, whose constructor and getValue both have empty bodies.
 */
using System.Windows.Forms;

namespace TorneBex
{
    public class GetConcentration
    {
        public GetConcentration()
        { }
        public void getValue()
        {

        }
    }
}
