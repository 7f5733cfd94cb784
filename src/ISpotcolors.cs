/*
 * Manages spot colors grouped in libraries. Libraries are parsed or added from a path, exported to
 * a path, reset or removed. Colors within a library are found, copied, updated, reset or removed,
 * and listeners are told of library changes.
 */
using System;
using System.Collections.Generic;

namespace Ixvera.IFace.Colori
{
   public interface ISpotcolors
   {
      void ResetSpotcolor(List<ISpotcolor> spotcolorList);
      bool ResetLibrary(ISpotcolorLibrary spotcolorlib);
      bool ExportLibrary(ISpotcolorLibrary spotcolorlib, out string path);
      bool ParseLibrary(string path, out ISpotcolorLibrary library);
      bool AddLibrary(string path, out ISpotcolorLibrary library);
      SpotcolorsRemoveResult RemoveLibrary(ISpotcolorLibrary spotcolorlib);
      List<string> GetNames(string library);
      List<SpotColorData>    GetSpotColorData(string library);
      /// <summary>
      /// Find narrows results by library name and filter, and takes an integer start and end for
      /// the range of results.
      /// </summary>
      List<ISpotcolor>       Find(string library, string filter, int rangeStart, int rangeEnd);
      bool                   Contains(string name);
      bool                   Get(string name, out ISpotcolor spotcolor);
      bool                   GetFromLibrary(string name, string library, out ISpotcolor spotcolor);
      bool                   Update(ISpotcolor spotcolor);
      bool                   GetCopy(string name, string library, out ISpotcolor spotcolor);
      bool                   Add(string name, Lab lab);
      /// <summary>
      /// Removing several colors returns a list of SpotcolorsRemoveResult instead of a single
      /// status.
      /// </summary>
      List<SpotcolorsRemoveResult> Remove(List<ISpotcolor> spotcolorList);
      bool                   Copy(string oldname, string newname);
      /// <summary>
      /// CreateTestChart writes to a file for one spot color under a given CM set, halftone and
      /// CMYK value. It also takes a step, a media name, a width and a height as inputs.
      /// </summary>
      bool CreateTestChart(string file, string spotcolorname, string cmset, string halftone, CMYKType cmyk, Int32 step, string media, Int32 width, Int32 height);
      void                   Subscribe(ISpotcolorLibraryListener listener);
      void                   Unsubscribe(ISpotcolorLibraryListener listener);
   }
}
