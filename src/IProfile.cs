/*
 * Describes one color profile: its class, its input or output payload, its name and description,
 * and conversions between Lab values and device color values given as integer lists.
 */
using System.Collections.Generic;
using Ixvera.IFace.Printqualitysettings;

namespace Ixvera.IFace.Colori
{
   public interface IProfile
   {
      bool                        IsFactoryInstalled();
      ProfileClass                GetProfileClass();
      InputProfile                GetInputProfile();
      bool                        SetInputProfile(InputProfile inputProfile);
      OutputProfile               GetOutputProfile();
      bool                        SetOutputProfile(OutputProfile outputProfile);
      string                      GetName();
      void                        SetName(string description);
      string                      GetDescription();
      void                        SetDescription(string description);
      /// <summary>
      /// Single conversions take a RenderingIntent. The batch CalculateDeviceColors takes none and
      /// returns a list of integer lists for a list of Lab values.
      /// </summary>
      List<int>                   CalculateDeviceColor(Lab lab, RenderingIntent intent);
      List<List<int>>             CalculateDeviceColors(List<Lab> labList);
      Lab                         CalculateLab(List<int> deviceColor, RenderingIntent intent);
   }
}
