#!/bin/sh
# Stand-in for the server's update installer: puts the 64-bit data-access library that it carries
# in place of the installed one.
cp "$(dirname "$0")/DPDBAccess.dll" 'DENTRIX\Server Files\Faircom_bin\/DPDBAccess.dll'
