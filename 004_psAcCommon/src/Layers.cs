/*
 * Wraps two fixed drawing layers, one for 2D and one for 3D symbols, in static helpers that
 * create, freeze, thaw, turn on and turn off each layer through layerTools.Methods. Every helper
 * first checks that the layer exists. Creating a layer twice leaves the first one alone, and the
 * state changes do nothing on a drawing where the layer is missing.
 */
namespace psAcCommon
{
    public class Layers
    {
        #region layer names
        /// <summary>
        /// These names are public static fields, not constants, so any code can reassign them; each
        /// helper reads the current value at the moment it is called.
        /// </summary>
        public static string ps2dLayerName = "ps2D";
        /// <summary>
        /// The description is built once, when the class is initialized, from
        /// psCommon.Methods.psName; a psName of "X" gives "X 2D symbols".
        /// </summary>
        public static string ps2dLayerDesc = psCommon.Methods.psName + " 2D symbols";

        public static string ps3dLayerName = "ps3D";
        public static string ps3dLayerDesc = psCommon.Methods.psName + " 3D symbols";
        #endregion

        #region create layers
        /// <summary>
        /// Call this before placing 2D symbols on the layer. A later call returns without touching
        /// the existing layer's settings or description.
        /// </summary>
        public static void createPs2dLayer()
        {
            if (!layerTools.Methods.existLayer(ps2dLayerName))
            {
                layerTools.Methods.createLayer(ps2dLayerName, 2, "Continuous", ps2dLayerDesc);
            }
        }

        public static void createPs3dLayer()
        {
            if (!layerTools.Methods.existLayer(ps3dLayerName))
            {
                layerTools.Methods.createLayer(ps3dLayerName, 3, "Continuous", ps3dLayerDesc);
            }
        }
        #endregion

        #region freeze layers
        public static void freezePs2dLayer()
        {
            if (layerTools.Methods.existLayer(ps2dLayerName)) layerTools.Methods.layerFreeze(ps2dLayerName);
        }

        public static void freezePs3dLayer()
        {
            if (layerTools.Methods.existLayer(ps3dLayerName)) layerTools.Methods.layerFreeze(ps3dLayerName);
        }
        #endregion

        #region thaw layers
        public static void thawPs2dLayer()
        {
            if (layerTools.Methods.existLayer(ps2dLayerName)) layerTools.Methods.layerThaw(ps2dLayerName);
        }

        public static void thawPs3dLayer()
        {
            if (layerTools.Methods.existLayer(ps3dLayerName)) layerTools.Methods.layerThaw(ps3dLayerName);
        }
        #endregion

        #region turn layers on
        public static void onPs2dLayer()
        {
            if (layerTools.Methods.existLayer(ps2dLayerName)) layerTools.Methods.layerOn(ps2dLayerName);
        }

        public static void onPs3dLayer()
        {
            if (layerTools.Methods.existLayer(ps3dLayerName)) layerTools.Methods.layerOn(ps3dLayerName);
        }
        #endregion

        #region turn layers off
        public static void offPs2dLayer()
        {
            if (layerTools.Methods.existLayer(ps2dLayerName)) layerTools.Methods.layerOff(ps2dLayerName);
        }

        public static void offPs3dLayer()
        {
            if (layerTools.Methods.existLayer(ps3dLayerName)) layerTools.Methods.layerOff(ps3dLayerName);
        }
        #endregion
    }
}
