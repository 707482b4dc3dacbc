/* Stand-in for the Windows host: the two calls that Program.cs imports from kernel32 and user32.
   There is no console window here, so there is none to find and none to show or hide. */
void *GetConsoleWindow(void) { return 0; }
int ShowWindow(void *hWnd, int nCmdShow) { return 0; }
