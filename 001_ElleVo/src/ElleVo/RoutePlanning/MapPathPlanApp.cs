/*
 * Empty class with only a parameterless constructor and no fields or methods.
 */
using System.Windows.Forms;
using SelraRix;
using SPRouteMapFacade;
using static SelraRix.GlobalParam;


namespace ElleVo.RoutePlanning
{
    public class MapPathPlanApp
    {
        public MapPathPlanApp()
        { 
        }
    }
}
