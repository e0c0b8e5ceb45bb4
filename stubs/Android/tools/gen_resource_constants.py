#!/usr/bin/env python3
# Stand-in for the Android platform: the resource designer step of the Android build (aapt).
"""Stand-in for the Android build's resource designer (aapt): writes ResourceConstant.cs with an id for
every resource name the app refers to (Resource.Layout.x, Resource.Id.y, ...) and, once the part has them,
every file under res/layout and every @+id/ in those files.
Usage: python3 gen_resource_constants.py [APP_SRC_DIR ...]   (default: ../../009_MobileDroidmiriNex)"""
import os, re, sys
here = os.path.dirname(os.path.abspath(__file__))
roots = sys.argv[1:] or [os.path.join(here, '..', '..', '..', '009_MobileDroidmiriNex')]
use = re.compile(r'(?<![\w.])(?:Mobile\.Droid\.miriNex\.)?(?:Resource|Resources|R)\.([A-Z][A-Za-z]*)\.([^\W\d]\w*)')
kinds = ['Animation', 'Animator', 'Attribute', 'Boolean', 'Color', 'Dimension', 'Drawable', 'Font', 'Id', 'Integer',
         'Layout', 'Menu', 'Mipmap', 'Raw', 'String', 'Style', 'Styleable', 'Xml']
folder_kind = {'layout': 'Layout', 'drawable': 'Drawable', 'anim': 'Animation', 'animator': 'Animator', 'menu': 'Menu',
               'mipmap': 'Mipmap', 'raw': 'Raw', 'xml': 'Xml', 'font': 'Font', 'color': 'Color'}
names = {k: set() for k in kinds}
for root in roots:
    for d, _, files in os.walk(root):
        for f in files:
            p = os.path.join(d, f)
            if f.endswith('.cs') and f != 'ResourceConstant.cs':
                for k, n in use.findall(open(p, encoding='utf-8', errors='replace').read()):
                    if k in names:
                        names[k].add(n)
            elif f.endswith('.xml') and os.sep + 'res' + os.sep in p:
                folder = os.path.basename(d).split('-')[0]
                if folder in folder_kind:
                    names[folder_kind[folder]].add(os.path.splitext(f)[0])
                text = open(p, encoding='utf-8', errors='replace').read()
                names['Id'].update(re.findall(r'@\+id/([A-Za-z_0-9]+)', text))
                for k, n in re.findall(r'<(string|color|dimen|style|bool|integer)\s+name="([^"]+)"', text):
                    names[{'string': 'String', 'color': 'Color', 'dimen': 'Dimension', 'style': 'Style',
                           'bool': 'Boolean', 'integer': 'Integer'}[k]].add(n.replace('.', '_'))
# Styleable: Foo is an int[] of attribute ids, Foo_bar the index of attribute bar in it.
styleables = {}
for n in sorted(names['Styleable']):
    parent = next((s for s in names['Styleable'] if n.startswith(s + '_')), None)
    if parent is None:
        styleables.setdefault(n, [])
for n in sorted(names['Styleable']):
    parent = max((s for s in styleables if n.startswith(s + '_')), key=len, default=None)
    if parent is not None:
        attr = n[len(parent) + 1:]
        styleables[parent].append(attr)
        names['Attribute'].add(attr)
out = ['// Stand-in for the Android platform: the resource designer class that the Android build (aapt) generates.',
       '// Written by tools/gen_resource_constants.py from the names the app uses; do not edit by hand.',
       'namespace _Microsoft.Android.Resource.Designer', '{', '\tpublic partial class ResourceConstant', '\t{']
type_no = 1
for k in kinds:
    if k == 'Styleable':
        continue
    out.append(f'\t\tpublic partial class {k}\n\t\t{{')
    for i, n in enumerate(sorted(names[k])):
        out.append(f'\t\t\tpublic const int {n} = 0x7f{type_no:02x}{i:04x};')
    out.append('\t\t}')
    type_no += 1
out.append('\t\tpublic partial class Styleable\n\t\t{')
for s, attrs in sorted(styleables.items()):
    out.append(f'\t\t\tpublic static int[] {s} = new int[] {{ ' + ', '.join(f'Attribute.{a}' for a in attrs) + ' };')
    for i, a in enumerate(attrs):
        out.append(f'\t\t\tpublic const int {s}_{a} = {i};')
out.append('\t\t}')
out += ['\t}', '}', '']
open(os.path.join(here, '..', 'src', 'ResourceConstant.cs'), 'w').write('\n'.join(out))
print({k: len(v) for k, v in names.items()})
