/* Stand-in for user32.dll's FlashWindowEx, which Mono cannot find on Linux: there is no
   taskbar to flash, so it does nothing and reports that the window was not active. */
int FlashWindowEx(void *flashInfo)
{
	(void)flashInfo;
	return 0;
}
