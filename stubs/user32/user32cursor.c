/* Stand-in for the two cursor calls of Windows' user32.dll that GL.cs imports (LoadCursorFromFile,
   CreateIconFromResourceEx); Mono maps User32.dll to this library (SettingPribors.config, dllmap)
   outside Windows. There is no Windows cursor here: both make no cursor (NULL), and GL then gives
   Cursors.Default, as it does when Windows refuses the cursor data. */
#include <stddef.h>

void *LoadCursorFromFile(const void *file)
{
	return NULL;
}

void *CreateIconFromResourceEx(const unsigned char *bits, unsigned int size, int icon, unsigned int version,
	int cx, int cy, unsigned int flags)
{
	return NULL;
}
